/*
 * Runs the 6.4.2 bending check for a tapered beam. The constructor validates input, picks a
 * km_alpha calculator, then computes bending stresses about both axes, design strengths with kh,
 * and the km factor. These feed the strong- and weak-axis forms of Eq. 6.38, whose utilizations
 * are combined. Whatever the input, GetCalculationParameters finally sets Calculated, Utilization
 * and ErrorMessage.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;

public class Section6_4_2 : Models.ITimberCalculation
{
    /// <summary>
    /// The check applies only when tapering properties exist and the tapering angle is nonzero.
    /// </summary>
    internal static bool IsCheckRelevant(Models.BeamParameters beamParameters)
    {
        if (beamParameters.TaperingProperties != null && beamParameters.TaperingProperties.TaperingAngle != 0)
            return true;
        return false;
    }

    public string Description { get; } = "Bending (EN1995-1-1 6.4.2)";
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 1021;

    /// <summary>
    /// Order matters: CheckInput must pass before the factory runs, since the km_alpha formulas
    /// divide by material strengths, and Calculate reads the calculator the factory returns.
    /// </summary>
    public Section6_4_2(BeamSection beamSection, TaperingProperties taperingProperties, double gammaM, Eq_Kmod eq_Kmod)
    {
        BeamSection = beamSection;
        TaperingProperties = taperingProperties;
        GammaM = gammaM;
        Eq_kMod = eq_Kmod;

        ValidInput = CheckInput();

        // This runs only for valid input, and it can return null for zero MyEd.
        if (ValidInput) Eq_km_alpha = Eq_km_alpha.GetEq_km_alpha(TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaM, Eq_kMod);

        Calculate();
    }

    public BeamSection BeamSection { get; }
    public TaperingProperties TaperingProperties { get; }
    public Eq_Kmod Eq_kMod { get; }
    public double GammaM { get; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public double km_alpha { get; private set; }
    public double km { get; private set; }
    public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmyd { get; private set; }
    public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmzd { get; private set; }
    public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
    public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
    public Eq_km_alpha Eq_km_alpha { get; private set; }
    public Eq6_38_BendingUtilization Eq6_38_BendingUtilization { get; private set; }
    public Eq6_38_BendingUtilizationWeakAxisDominated Eq6_38_BendingUtilizationWeakAxis { get; private set; }
    public EquationType EquationType => Enums.EquationType.CrossSectionCheck;

    private void Calculate()
    {
        if (ValidInput)
        {
            MaterialType materialType = BeamSection.TimberMaterial.Type;
            Models.TimberSection.ITimberSection timberSection = BeamSection.TimberSection;

            // Stress calculators come from the section for each moment; their signed Sigma values
            // go to Eq. 6.38, which uses magnitudes.
            Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
            double sigmaMyd = Eq_SigmaMyd.Sigma;

            Eq_SigmaMzd = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
            double sigmaMzd = Eq_SigmaMzd.Sigma;

            Section3_1_MaterialProperties.Eq_kh kh_strongAxis = Section3_1_MaterialProperties.Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.StrongAxisBending);
            (double fmyk, string type_y) = BeamSection.TimberMaterial.GetBendingStrength();

            // The call with false supplies the characteristic strength used for the z-axis design
            // value.
            Section3_1_MaterialProperties.Eq_kh kh_weakAxis = Section3_1_MaterialProperties.Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.WeakAxisBending);
            (double fmzk, string type_z) = BeamSection.TimberMaterial.GetBendingStrength(false);

            // Only the strong-axis resistance is given the km_alpha calculator, which may be null.
            Eq2_17_DesignResistanceFmyd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmyk, kh_strongAxis.kh, "f_{m,y,d}", type_y, Eq_km_alpha);
            Eq2_17_DesignResistanceFmzd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmzk, kh_weakAxis.kh, "f_{m,z,d}", type_z);
            double fmyd = Eq2_17_DesignResistanceFmyd.Rd;
            double fmzd = Eq2_17_DesignResistanceFmzd.Rd;

            km = Section6_1_6_kmFactor.GetKmFactor(timberSection, materialType);
            // A null calculator, which the factory returns for zero MyEd with a Top or Bottom
            // reference, counts as no reduction: km_alpha 1.
            km_alpha = Eq_km_alpha?.km_alpha ?? 1;
            // Both forms are built from the same values, and UtilizationCalculator merges their
            // two utilizations.
            Eq6_38_BendingUtilization = new Eq6_38_BendingUtilization(sigmaMyd, fmyd, sigmaMzd, fmzd, km, km_alpha);
            Eq6_38_BendingUtilizationWeakAxis = new Eq6_38_BendingUtilizationWeakAxisDominated(sigmaMyd, fmyd, sigmaMzd, fmzd, km, km_alpha);
            Utilization = UtilizationCalculator.GetCombinedUtilization(Eq6_38_BendingUtilization.Utilization, Eq6_38_BendingUtilizationWeakAxis.Utilization);
        }

        (bool Calculated, double Utilization, string ErrorMessage) x = this.GetCalculationParameters(errorMessageIfError: "Bending Moment is not checked");

        Calculated = x.Calculated;
        Utilization = x.Utilization;
        ErrorMessage = x.ErrorMessage;
    }

    /// <summary>
    /// Returns false instead of throwing, so bad input leads to an unchecked result rather than an
    /// exception. ft90k, fc90k and shear strength are required because the Center reference builds
    /// both km_alpha variants, which divide by them. At least one moment must be nonzero.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaM <= 0)
            return false;
        if (BeamSection == null)
            return false;
        if (BeamSection.TimberSection == null)
            return false;
        if (TaperingProperties == null)
            return false;
        if (BeamSection.TimberMaterial.GetBendingStrength().Item1 <= 0)
            return false;
        if (double.IsNaN(BeamSection.TimberMaterial.ft90k) || BeamSection.TimberMaterial.ft90k <= 0)
            return false;
        if (double.IsNaN(BeamSection.TimberMaterial.fc90k) || BeamSection.TimberMaterial.fc90k <= 0)
            return false;
        if (BeamSection.TimberMaterial.GetShearStrength().Item1 <= 0)
            return false;
        if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0)
            return false;

        return true;
    }
}
