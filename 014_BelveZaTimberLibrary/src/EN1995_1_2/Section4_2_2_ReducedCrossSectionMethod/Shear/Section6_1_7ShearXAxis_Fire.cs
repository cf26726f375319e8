/*
 * Checks shear along one axis of a fire-exposed member on the reduced cross-section. The abstract
 * base does the work and two subclasses choose the axis. Each subclass passes its own design shear
 * force, VyEd or VzEd, and the zAxis flag to the base constructor. That constructor derives the
 * fire section, computes kcr, validates and then calls the virtual Calculate. Because Calculate
 * runs from the base constructor, each override executes before its subclass constructor body, so
 * it may only use state the base has set. The overrides add axis-specific LaTeX delimiters after
 * the base result is built.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;

public abstract class Section6_1_7ShearBase_Fire : ITimberCalculationFire
{
    public abstract string Description { get; }
    public abstract int EquationNo { get; }

    public bool ValidInput { get; } = false;
    /// <summary>
    /// Fixed at 1.0; CombinedShear_Fire compares this value across both axis checks and copies it.
    /// </summary>
    public double kModfi { get; } = 1.0;

    public Section6_1_7ShearBase_Fire(BeamSection beamSection, double gammaMfi, double VEd, DesignCode designCode,
        Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, bool zAxis)
    {
        BeamSection = beamSection;
        BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
        GammaMfi = gammaMfi;
        this.VEd = VEd;
        ZAxis = zAxis;
        // kcr comes from the design code, the exposure flag and the unreduced material's shear
        // strength for this axis, read with the second flag false. It is computed before
        // validation, so it is set even when the check is skipped.
        kcr = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, BeamSection.TimberMaterial.GetShearStrength(ZAxis, false).value);
        
        ValidInput = CheckInput();
        Calculate();
    }

    public BeamSection BeamSection { get; }
    public BeamSection BeamSectionFire { get; }
    public double GammaMfi { get; }
    public double VEd { get; }
    public bool ZAxis { get; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public Eq2_1_DesignStrength Eq2_1_DesignStrength { get; private set; }
    public Eq_TauD Eq_TauD { get; private set; }
    public Eq6_13_ShearUtilization Eq6_13_ShearUtilization { get; private set; }
    public double kcr { get; }
    public EquationType EquationType => EquationType.FireCrossSectionCheck;

    public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
    {
        var eqList = new List<Eq2_1_DesignStrength>();
        if (Eq2_1_DesignStrength != null)
            eqList.Add(Eq2_1_DesignStrength);

        return eqList;
    }
 
    /// <summary>
    /// The stress is computed on the reduced section with kcr, and the strength from the fire
    /// material with the flag true; together they form the Eq6_13 utilization.
    /// GetCalculationParameters then sets the final fields whether or not this block ran.
    /// </summary>
    protected virtual void Calculate()
    {
        if (ValidInput)
        {
            Eq_TauD = BeamSectionFire.TimberSection.GetShearStressCalculator(VEd, kcr);
            var tau_d = Eq_TauD.tau_d;

            var fStrength = BeamSectionFire.TimberMaterial.GetShearStrength(ZAxis, true);
            var fStrengthName = "f_{vd,20,fi}";
            // Only LVL gets an axis-specific label, f_{z,vd,20,fi} or f_{y,vd,20,fi}; other
            // materials keep f_{vd,20,fi}.
            if (ZAxis && BeamSectionFire.TimberMaterial.Type == MaterialType.LVL)
                fStrengthName = $"f_{{z,vd,20,fi}}";
            else if (!ZAxis && BeamSectionFire.TimberMaterial.Type == MaterialType.LVL)
                fStrengthName = $"f_{{y,vd,20,fi}}";

            // No kh or kl factor is applied to the shear strength, only gammaMfi and kModfi.
            Eq2_1_DesignStrength = BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties.Eq2_1_DesignStrength
                .GetDesignResistanceCalulator(GammaMfi, kModfi, fStrength.value, fStrengthName, fStrength.tag);
            var fd = Eq2_1_DesignStrength.fdfi;

            Eq6_13_ShearUtilization = new BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear.Eq6_13_ShearUtilization(tau_d, fd);
            Utilization = Eq6_13_ShearUtilization.Utilization;
            Eq6_13_ShearUtilization.SetEquationLatexStringForFire();
        }

        var (calculated, utilization, error) = this.GetCalculationParameters("Shear is not checked");
        Calculated = calculated;
        Utilization = utilization;
        ErrorMessage = error;
    }

    /// <summary>
    /// VEd may be positive or negative but not zero. The unreduced material is checked with the
    /// flag false and the fire material with the flag true, matching how each one is read above.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaMfi <= 0)
            return false;
        if (VEd == 0)
            return false;
        if (BeamSection == null)
            return false;
        if (BeamSection.TimberSection == null)
            return false;
        if (BeamSection.TimberMaterial.GetShearStrength(ZAxis, false).value <= 0)
            return false;
        if (BeamSectionFire == null)
            return false;
        if (BeamSectionFire.TimberSection == null)
            return false;
        if (BeamSectionFire.TimberMaterial.GetShearStrength(ZAxis, true).value <= 0)
            return false;

        return true;
    }
}

/// <summary>
/// The Y axis check passes VyEd and zAxis false, so the strengths and the LVL label use the y
/// direction.
/// </summary>
public class Section6_1_7ShearYAxis_Fire : Section6_1_7ShearBase_Fire
{
    public Section6_1_7ShearYAxis_Fire(BeamSection beamSection, double gammaMfi, DesignCode designCode,
        Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
    : base(beamSection, gammaMfi, beamSection.SectionalForce.VyEd, designCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, false)
    {
    }

    public override string Description { get; } = "Shear Y-Axis (EN1995-1-2 4.2.2)";
    public override int EquationNo { get; } = 3031;

    /// <summary>
    /// Both subclasses call base.Calculate first, then decorate results. When ValidInput is false,
    /// Eq_TauD and the utilization are null and the decoration is skipped.
    /// </summary>
    protected override void Calculate()
    {
        base.Calculate();
        if (!ValidInput)
            return;
        Eq_TauD.SetEquationLatexStringWithDelimiter("y");
        Eq6_13_ShearUtilization.SetEquationLatexStringForYDelimiter();
        Eq6_13_ShearUtilization.SetEquationLatexStringForFire();
    }
}

/// <summary>
/// The Z axis check passes VzEd and zAxis true.
/// </summary>
public class Section6_1_7ShearZAxis_Fire : Section6_1_7ShearBase_Fire
{
    public Section6_1_7ShearZAxis_Fire(BeamSection beamSection, double gammaMfi, DesignCode designCode,
        Section4_2_2Base reducedTimberSectionCalculator, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
    : base(beamSection, gammaMfi, beamSection.SectionalForce.VzEd, designCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, true)
    {
    }

    public override string Description { get; } = "Shear Z-Axis (EN1995-1-2 4.2.2)";
    public override int EquationNo { get; } = 3030;

    /// <summary>
    /// Mirrors the Y override with the z delimiter. SetEquationLatexStringForFire is called again
    /// after the delimiter so that the fire form is the last one applied.
    /// </summary>
    protected override void Calculate()
    {
        base.Calculate();
        if (!ValidInput)
            return;
        Eq_TauD.SetEquationLatexStringWithDelimiter("z");
        Eq6_13_ShearUtilization.SetEquationLatexStringForZDelimiter();
        Eq6_13_ShearUtilization.SetEquationLatexStringForFire();
    }
}
