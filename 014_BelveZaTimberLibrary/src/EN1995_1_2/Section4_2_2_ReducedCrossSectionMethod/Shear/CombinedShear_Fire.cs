/*
 * Checks a fire-exposed member for shear acting about both axes at once by running the single-axis
 * Y and Z shear checks and combining their results. The constructor stores its inputs, derives the
 * reduced section, validates and calculates, in that order. Calculate builds both axis checks
 * before testing validity, so they exist even when this check is skipped, and
 * GetRelevantStrengthCalculations can still collect their strengths. On valid input, each axis's
 * tau_d and fdfi feed Eq_CombinedShearUtilization, and GetCalculationParameters sets the final
 * Calculated, Utilization and ErrorMessage.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;

public class CombinedShear_Fire : ITimberCalculationFire
{
    public string Description { get; } = "Combined Shear (EN1995-1-2 4.2.2)";
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 3032;

    /// <summary>
    /// Starts at 1.0; a valid calculation replaces it with the kModfi shared by the two axis
    /// checks, which is why it has a private setter.
    /// </summary>
    public double kModfi { get; private set; } = 1.0;

    public CombinedShear_Fire(BeamSection beamSection, double gammaMfi, DesignCode designCode,
        Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
    {
        BeamSection = beamSection;
        ReducedTimberSectionCalculator = reducedTimberSectionCalculator;
        BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
        GammaMfi = gammaMfi;
        DesignCode = designCode;
        FullyOrPartiallyExposedToPrecipitationAndSolarRadiation = fullyOrPartiallyExposedToPrecipitationAndSolarRadiation;
        ValidInput = CheckInput();
        Calculate();
    }

    public BeamSection BeamSection { get; }
    public BeamSection BeamSectionFire { get; }
    
    internal Section4_2_2Base ReducedTimberSectionCalculator { get; }
    public double GammaMfi { get; }
    public DesignCode DesignCode { get; }
    public bool? FullyOrPartiallyExposedToPrecipitationAndSolarRadiation { get; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public Section6_1_7ShearZAxis_Fire? Section6_1_7ShearZAxis_Fire { get; private set; }
    public Section6_1_7ShearYAxis_Fire? Section6_1_7ShearYAxis_Fire { get; private set; }
    public Eq_CombinedShearUtilization Eq_CombinedShearUtilization { get; private set; }
    public EquationType EquationType => EquationType.FireCrossSectionCheck;

    private void Calculate()
    {
        Section6_1_7ShearZAxis_Fire = new Section6_1_7ShearZAxis_Fire(BeamSection, GammaMfi, DesignCode, ReducedTimberSectionCalculator, FullyOrPartiallyExposedToPrecipitationAndSolarRadiation);
        Section6_1_7ShearYAxis_Fire = new Section6_1_7ShearYAxis_Fire(BeamSection, GammaMfi, DesignCode, ReducedTimberSectionCalculator, FullyOrPartiallyExposedToPrecipitationAndSolarRadiation);

        if (!ValidInput)
        {
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Combined shear is not checked");
            return;
        }

        // The combined check needs both axes to use the same modification factor, and it throws
        // rather than mix two factors.
        if (Section6_1_7ShearZAxis_Fire.kModfi != Section6_1_7ShearYAxis_Fire.kModfi)
            throw new Exception("kModfi should be the same");
        
        kModfi = Section6_1_7ShearZAxis_Fire.kModfi;

        // Invalid input returns above; the axis checks' results are not tested. If an axis check skipped its
        // calculation, its strength and stress objects are null and these lines throw.
        var fdy = Section6_1_7ShearYAxis_Fire.Eq2_1_DesignStrength.fdfi;
        var fdz = Section6_1_7ShearZAxis_Fire.Eq2_1_DesignStrength.fdfi;

        // The argument order is Y stress, Z stress, Y strength, Z strength.
        Eq_CombinedShearUtilization = new Eq_CombinedShearUtilization(
            Section6_1_7ShearYAxis_Fire.Eq_TauD.tau_d, Section6_1_7ShearZAxis_Fire.Eq_TauD.tau_d,
            fdy, fdz);
        Utilization = Eq_CombinedShearUtilization.Utilization;
        Eq_CombinedShearUtilization.SetEquationLatexStringForFire();

        // The returned tuple overwrites the Utilization set just above and supplies Calculated and
        // ErrorMessage.
        var (calculated, utilization, error) = this.GetCalculationParameters("Combined shear is not checked");
        Calculated = calculated;
        Utilization = utilization;
        ErrorMessage = error;
    }

    /// <summary>
    /// Both VyEd and VzEd must be non-zero, so shear in only one direction is not checked here; the
    /// sign of each force does not matter.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaMfi <= 0)
            return false;
        if (BeamSection.SectionalForce.VyEd == 0)
            return false;
        if (BeamSection.SectionalForce.VzEd == 0)
            return false;
        if (BeamSection == null)
            return false;
        if (BeamSection.TimberSection == null)
            return false;
        // This strength test passes when either axis has a positive value, while each axis check
        // separately requires a positive strength for its own axis.
        if (BeamSection.TimberMaterial.GetShearStrength(true, true).value <= 0 &&
            BeamSection.TimberMaterial.GetShearStrength(false, true).value <= 0)
            return false;
        if (BeamSectionFire == null)
            return false;
        if (BeamSectionFire.TimberSection == null)
            return false;
        if (BeamSectionFire.TimberMaterial.GetShearStrength(true, true).value <= 0 &&
            BeamSectionFire.TimberMaterial.GetShearStrength(false, true).value <= 0)
            return false;

        return true;
    }

    /// <summary>
    /// Gathers the Y strengths and then the Z strengths; an axis check that skipped its calculation
    /// contributes nothing.
    /// </summary>
    public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
    {
        var eqList = new List<Eq2_1_DesignStrength>();
        if (Section6_1_7ShearYAxis_Fire != null)
            eqList.AddRange(Section6_1_7ShearYAxis_Fire.GetRelevantStrengthCalculations());

        if (Section6_1_7ShearZAxis_Fire != null)
            eqList.AddRange(Section6_1_7ShearZAxis_Fire.GetRelevantStrengthCalculations());

        return eqList;
    }
}
