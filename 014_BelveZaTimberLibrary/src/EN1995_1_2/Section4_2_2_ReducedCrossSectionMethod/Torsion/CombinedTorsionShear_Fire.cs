/*
 * Checks combined torsion and shear on the fire-reduced section. The constructor builds
 * BeamSectionFire from the reduced-section calculator, picks crack factors from the design code,
 * validates the input and then calculates. Torsional stress from MxEd and shear stresses from VyEd
 * and VzEd act on the reduced section. They combine with the shape factor and fire design shear
 * strengths into one utilization. LVL uses separate flat and edge strengths and crack factors for
 * y and z, while other materials use one of each. Calculated, Utilization and ErrorMessage come
 * from GetCalculationParameters whether or not the check ran.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using Eq6_15_kShape = BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion.Eq6_15_kShape;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;

public class CombinedTorsionShear_Fire : ITimberCalculationFire
{
    #region Properties

    public BeamSection BeamSection { get; }
    public BeamSection BeamSectionFire { get; }
    public double GammaMfi { get; }
    public string Description { get; } = "Combined Torsion and Shear (EN1995-1-2 4.2.2)";
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 3041;
    public Eq_Tau_torD Eq_Tau_tor_d { get; private set; }
    public Eq_TauD Eq_TauYD { get; private set; }
    public Eq_TauD Eq_TauZD { get; private set; }
    public Eq_CombinedTorsionShearUtilization Eq_CombinedTorsionShearUtilization { get; private set; }
    public BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion.Eq6_15_kShape Eq6_15_KShape { get; private set; }
    public Eq2_1_DesignStrength Eq2_1_DesignStrength { get; private set; }
    public Eq2_1_DesignStrength Eq2_1_DesignStrength_ZAxis { get; private set; }
    public EquationType EquationType => EquationType.FireCrossSectionCheck;
    public double kModfi { get; } = 1.0;
    public double kcr { get; }
    public double kcrEdge { get; }
    #endregion

    #region Constructors

    /// <summary>
    /// Order matters. BeamSectionFire must exist before CheckInput tests it, and kcr, kcrEdge and
    /// ValidInput must be set before Calculate reads them.
    /// </summary>
    public CombinedTorsionShear_Fire(BeamSection beamSection, double gammaMfi, DesignCode designCode, Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
    {
        BeamSection = beamSection;
        BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
        GammaMfi = gammaMfi;
        // For LVL, kcrEdge comes from the edge shear strength and kcr from the flat one. Other
        // materials derive kcr from fvk and leave kcrEdge at 0, which Calculate then never uses.
        if (beamSection.TimberMaterial.Type == MaterialType.LVL)
        {
            kcrEdge = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, beamSection.TimberMaterial.fvkEdge);
            kcr = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, beamSection.TimberMaterial.fvkFlat);
        }
        else
            kcr = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, beamSection.TimberMaterial.fvk);
        // A get-only auto-property can still be assigned in the constructor, so this replaces the
        // false initializer.
        ValidInput = CheckInput();
        Calculate();
    }

    #endregion

    #region Methods

    /// <summary>
    /// The list is empty when input was invalid. For non-LVL it holds only the single strength; for
    /// LVL it holds both the y and z strengths.
    /// </summary>
    public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
    {
        List<Eq2_1_DesignStrength> result = new();
        if (Eq2_1_DesignStrength != null) result.Add(Eq2_1_DesignStrength);
#pragma warning disable CS8073
        if (Eq2_1_DesignStrength_ZAxis != null) result.Add(Eq2_1_DesignStrength_ZAxis);
#pragma warning restore CS8073
        return result;
    }
    private void Calculate()
    {
        if (ValidInput)
        {
            // Get reduced torsional
            Eq6_15_KShape = new BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion.Eq6_15_kShape(BeamSectionFire.TimberSection);
            Eq_Tau_tor_d = BeamSectionFire.TimberSection.GetTorsionStressCalculator(BeamSection.SectionalForce.MxEd);

            // The LVL branch pairs VyEd with kcr and the flat strength, and VzEd with kcrEdge and
            // the edge strength.
            if (BeamSectionFire.TimberMaterial.Type == MaterialType.LVL)
            {
                Eq_TauYD = BeamSectionFire.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VyEd, kcr);
                Eq_TauZD = BeamSectionFire.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VzEd, kcrEdge);
                Eq2_1_DesignStrength = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.fvkFlat20, "f_{y,vd,20,fi}", "f_{v,k,Flat,20}");
                Eq2_1_DesignStrength_ZAxis = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.fvkEdge20, "f_{z,vd,20,fi}", "f_{v,k,Edge,20}");
            } 
            else
            {
                // Both shear directions share kcr, and a single strength is built from fvk20.
                Eq_TauYD = BeamSectionFire.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VyEd, kcr);
                Eq_TauZD = BeamSectionFire.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VzEd, kcr);
                Eq2_1_DesignStrength = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.fvk20, "f_{vd,20,fi}", "f_{v,k,20}");
            }

#pragma warning disable CS8073
            double ty_D = Eq_TauYD.tau_d;
#pragma warning restore CS8073
#pragma warning disable CS8073
            double tz_D = Eq_TauZD.tau_d;
#pragma warning restore CS8073
            double ttor_D = Eq_Tau_tor_d.tau_tor_d;
            double fymd = Eq2_1_DesignStrength.fdfi;
            // fymzd starts equal to fymd, so non-LVL materials use the same strength in both
            // directions. LVL replaces it with the z-axis edge strength.
            double fymzd = Eq2_1_DesignStrength.fdfi;
#pragma warning disable CS8073
            if (Eq2_1_DesignStrength_ZAxis != null) fymzd = Eq2_1_DesignStrength_ZAxis.fdfi; 
#pragma warning restore CS8073
            // The shape factor comes from the reduced section, while the stresses use the beam's
            // sectional forces acting on that reduced section.
            Eq_CombinedTorsionShearUtilization = new Eq_CombinedTorsionShearUtilization(ttor_D, ty_D, tz_D, Eq6_15_KShape.kShape, fymd, fymzd);
            Utilization = Eq_CombinedTorsionShearUtilization.Utilization;
            Eq_CombinedTorsionShearUtilization.SetEquationLatexStringForFire();
            Eq_TauYD.SetEquationLatexStringWithDelimiter("y");
            Eq_TauZD.SetEquationLatexStringWithDelimiter("z");
        }

        // Set calculation properties
        (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters("Combined torsion and shear is not checked");
        // Runs for valid and invalid input alike, and the returned utilization replaces any value
        // set inside the check.
        Calculated = calculated;
        Utilization = utilization;
        ErrorMessage = errorMessage;
    }

    /// <summary>
    /// Returns false, so the check does not run, when any of these holds: GammaMfi is not positive,
    /// MxEd is zero, both shear forces are zero, either section is missing, or a shear strength is
    /// not positive. One nonzero shear force is enough to proceed.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaMfi <= 0) return false;
        if (BeamSection.SectionalForce.MxEd == 0) return false;
        if (BeamSection.SectionalForce.VyEd == 0 && BeamSection.SectionalForce.VzEd == 0) return false;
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
