/*
 * Checks pure torsion on the fire-reduced section. The constructor derives BeamSectionFire from
 * the reduced-section calculator, validates the input and then calculates. The torsional stress
 * from MxEd on the reduced section is compared, with the shape factor, against a fire design shear
 * strength built from GammaMfi and kModfi = 1.0. Calculated, Utilization and ErrorMessage come
 * from GetCalculationParameters whether or not the check ran.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;

public class Section6_1_8_Torsion_Fire : ITimberCalculationFire
{
    #region Properties

    public BeamSection BeamSection { get; }
    public BeamSection BeamSectionFire { get; }
    public double GammaMfi { get; }
    public string Description { get; } = "Torsion (EN1995-1-2 4.2.2)";
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 3040;
    public Eq_Tau_torD Eq_Tau_tor_d { get; private set; }
    public Eq6_14_TorsionUtilization Eq6_14_TorsionUtilization { get; private set; }
    public Eq6_15_kShape Eq6_15_KShape { get; private set; }
    public Eq2_1_DesignStrength Eq2_1_DesignStrength { get; private set; }
    public EquationType EquationType => EquationType.FireCrossSectionCheck;
    public double kModfi { get; } = 1.0;
    #endregion

    #region Constructors

    /// <summary>
    /// BeamSectionFire must exist before CheckInput tests it, and ValidInput must be set before
    /// Calculate reads it.
    /// </summary>
    public Section6_1_8_Torsion_Fire(BeamSection beamSection, double gammaMfi, Section4_2_2Base reducedTimberSectionCalculator)
    {
        BeamSection = beamSection;
        BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
        GammaMfi = gammaMfi;
        ValidInput = CheckInput();
        Calculate();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Empty when input was invalid; otherwise holds the one strength used in the check.
    /// </summary>
    public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
    {
        List<Eq2_1_DesignStrength> result = new();
        if (Eq2_1_DesignStrength != null) result.Add(Eq2_1_DesignStrength);
        return result;
    }

    private void Calculate()
    {
        if (ValidInput)
        {
            // Get reduced torsional stress and K_shape
            Eq6_15_KShape = new Eq6_15_kShape(BeamSectionFire.TimberSection);
            Eq_Tau_tor_d = BeamSectionFire.TimberSection.GetTorsionStressCalculator(BeamSection.SectionalForce.MxEd);
            double tor_D = Eq_Tau_tor_d.tau_tor_d;
            (double fvk, string fvkName) = BeamSectionFire.TimberMaterial.GetShearStrength(false, true);
            (double fvkflat, string fvkflatName) = BeamSectionFire.TimberMaterial.GetShearStrength(true, true);
            // The label switches to the y-axis name only when the two strength lookups differ. The
            // value passed on is always the first lookup.
            string fymdName = "f_{vd,20,fi}";
            if (fvk != fvkflat) fymdName = "f_{y,vd,20,fi}";
            Eq2_1_DesignStrength = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fvk, fymdName, fvkName);
            double fymd = Eq2_1_DesignStrength.fdfi;
            // The reduced section's shape factor enters here, and the result becomes Utilization
            // until GetCalculationParameters overwrites it below.
            Eq6_14_TorsionUtilization = new Eq6_14_TorsionUtilization(tor_D, Eq6_15_KShape.kShape, fymd);
            Utilization = Eq6_14_TorsionUtilization.Utilization;
            Eq6_14_TorsionUtilization.SetEquationLatexStringForFire();
        }

        // Set calculation properties
        (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters("Torsion is not checked");
        // Runs for valid and invalid input alike, with the returned values replacing those set
        // above.
        Calculated = calculated;
        Utilization = utilization;
        ErrorMessage = errorMessage;
    }

    /// <summary>
    /// Unlike the combined check, no shear force is required. A zero MxEd on its own stops the
    /// check.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaMfi <= 0) return false;
        if (BeamSection.SectionalForce.MxEd == 0) return false;
        if (BeamSection == null) return false;
        if (BeamSection.TimberSection == null) return false;
        if (BeamSection.TimberMaterial.GetShearStrength(false, false).Item1 <= 0) return false;
        if (BeamSectionFire == null) return false;
        if (BeamSectionFire.TimberSection == null) return false;
        if (BeamSectionFire.TimberMaterial.GetShearStrength(false, true).Item1 <= 0) return false;
        return true;
    }
    #endregion
}
