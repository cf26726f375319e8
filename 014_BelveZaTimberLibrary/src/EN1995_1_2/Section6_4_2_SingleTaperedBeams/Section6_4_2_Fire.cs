/*
 * Checks bending of a single tapered beam section in fire. IsCheckRelevant decides whether a beam
 * qualifies. The constructor validates the input, builds the km_alpha calculator only when the
 * input is valid, and then calculates. Calculate derives strong- and weak-axis bending stresses
 * and fire design strengths with their kh factors, then combines them with km and km_alpha in two
 * bending utilizations, which are merged into one. Invalid input skips this work without throwing,
 * and the final status, utilization and message come from GetCalculationParameters.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.StressCalculators;
using System;
using System.Collections.Generic;

namespace BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
public class Section6_4_2_Fire : ITimberCalculationFire
{
    #region Constructor
    /// <summary>
    /// A beam with TaperingAngle 0, or without TaperingProperties, is treated as not tapered, so
    /// the check is skipped for it.
    /// </summary>
    internal static bool IsCheckRelevant(BeamParameters beamParameters)
    {
        // Evaluate only if beam has tapering properties with a tapering angle other than 0
        if (beamParameters.TaperingProperties != null && beamParameters.TaperingProperties.TaperingAngle != 0) return true;
        return false;
    }

    public Section6_4_2_Fire(BeamSection beamSection, TaperingProperties taperingProperties, double gammaMFi)
    {
        BeamSection = beamSection;
        TaperingProperties = taperingProperties;
        GammaMFi = gammaMFi;
        // ValidInput must be set first, because both the km_alpha calculator and Calculate depend
        // on it. With invalid input, Eq_km_alpha stays null.
        ValidInput = CheckInput();
        if (ValidInput) Eq_km_alpha = Eq_km_alpha_Fire.GetEq_km_alpha(TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaMFi);
        Calculate();
    }

    public BeamSection BeamSection { get; }
    public TaperingProperties TaperingProperties { get; }
    public double GammaMFi { get; }
    #endregion Constructor
    #region Property    

    public double kModfi => 1.0; // Ignored for fire design
    public string Description => "Bending (EN1995-1-1 6.4.2)";
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 3021;

    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }

    public double km_alpha { get; private set; }
    public double km { get; private set; }

    public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmyd { get; private set; }
    public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmzd { get; private set; }
    public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
    public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
    public Eq_km_alpha_Fire Eq_km_alpha { get; private set; }
    public Eq6_38_BendingUtilization Eq6_38_BendingUtilization { get; private set; }
    public Eq6_38_BendingUtilizationWeakAxisDominated Eq6_38_BendingUtilizationWeakAxis { get; private set; }

    public EquationType EquationType => EquationType.CrossSectionCheck;
    #endregion Property
    /// <summary>
    /// Returns only the design strengths that Calculate built, so the list is empty when the input
    /// was invalid.
    /// </summary>
    public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
    {
        List<Eq2_1_DesignStrength> lo = new();
        if (Eq2_1_DesignStrengthFmyd != null) lo.Add(Eq2_1_DesignStrengthFmyd);
        if (Eq2_1_DesignStrengthFmzd != null) lo.Add(Eq2_1_DesignStrengthFmzd);
        return lo;
    }
    #region Private Methods
    private void Calculate()
    {
        if (ValidInput)
        {
            // beamSection here holds the material type, not a section. GetKmFactor takes it
            // together with the section.
            var beamSection = BeamSection.TimberMaterial.Type;
            ITimberSection timberSection = BeamSection.TimberSection;

            // Bending stresses from the sectional moments
            Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
            double sigmaMyd = Eq_SigmaMyd.Sigma;

            Eq_SigmaMzd = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
            double sigmaMzd = Eq_SigmaMzd.Sigma;

            Eq_kh eq_kh = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.StrongAxisBending);
            (double fmyk, string StrongType) = BeamSection.TimberMaterial.GetBendingStrength(true, true);
            Eq_kh Weakeq_kh = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.WeakAxisBending);
            (double fmzk, string WeakType) = BeamSection.TimberMaterial.GetBendingStrength(false, true);

            Eq2_1_DesignStrengthFmyd = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMFi, fmyk, eq_kh.kh, "f_{m,y,d}", StrongType);
            Eq2_1_DesignStrengthFmzd = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMFi, fmzk, Weakeq_kh.kh, "f_{m,z,d}", WeakType);

            double dfmyd = Eq2_1_DesignStrengthFmyd.fdfi;
            double dfmzd = Eq2_1_DesignStrengthFmzd.fdfi;

            km = Section6_1_6_kmFactor.GetKmFactor(timberSection, beamSection);

            // Falls back to 1 when Eq_km_alpha is null.
            km_alpha = Eq_km_alpha?.km_alpha ?? 1;

            // Both the general and the weak-axis-dominated forms of equation 6.38 are evaluated
            // with the same inputs, and UtilizationCalculator combines the two.
            Eq6_38_BendingUtilization = new Eq6_38_BendingUtilization(sigmaMyd, dfmyd, sigmaMzd, dfmzd, km, km_alpha);
            Eq6_38_BendingUtilizationWeakAxis = new Eq6_38_BendingUtilizationWeakAxisDominated(sigmaMyd, dfmyd, sigmaMzd, dfmzd, km, km_alpha);

            Utilization = UtilizationCalculator.GetCombinedUtilization(Eq6_38_BendingUtilization.Utilization, Eq6_38_BendingUtilizationWeakAxis.Utilization);
        }
        (bool, double, string) t = this.GetCalculationParameters("Bending Moment is not checked");
        Calculated = t.Item1;
        Utilization = t.Item2;
        ErrorMessage = t.Item3;
    }

    /// <summary>
    /// Returns false rather than throwing, so bad input only leaves Calculate skipping the bending
    /// work. Order matters: BeamSection is checked before its members are read. For example, MyEd =
    /// 0 with MzEd = 0 gives false, while MyEd = 0 with MzEd = 5 passes.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaMFi <= 0) return false;
        if (BeamSection == null) return false; // No section selected
        if (BeamSection.TimberSection == null) return false; // Not set Section
        if (TaperingProperties == null) return false; // Not tapering properties
        if (BeamSection.TimberMaterial.GetBendingStrength().Item1 <= 0) return false; // fmyk has to be value
        if (double.IsNaN(BeamSection.TimberMaterial.ft90k20) || BeamSection.TimberMaterial.ft90k20 <= 0) return false; // ft90k20 has to be value
        if (double.IsNaN(BeamSection.TimberMaterial.fc90k20) || BeamSection.TimberMaterial.fc90k20 <= 0) return false; // fc90k20 has to be value
        if (BeamSection.TimberMaterial.fvk20 <= 0) return false; // fvk20 has to be value
        if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0) return false; // Not loading

        return true;
    }
    #endregion Private Methods
}
