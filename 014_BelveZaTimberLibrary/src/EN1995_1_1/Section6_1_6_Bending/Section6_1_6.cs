/*
 * Runs the biaxial bending check for a beam section from its constructor. After validation it gets
 * the design bending stresses about both axes from the section. It builds a design strength for
 * each axis from the material's bending strength with kmod, gammaM and an axis-specific kh, and
 * takes km from the section shape and material. Both Eq6_11_BendingUtilization and
 * Eq6_12_BendingUtilization are evaluated with the same inputs, and UtilizationCalculator merges
 * their ratios. GetCalculationParameters then sets the final Calculated, Utilization and
 * ErrorMessage on every path.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending
{
  public class Section6_1_6 : ITimberCalculation
  {

    public string Description { get; } = "Bending (EN1995-1-1 6.1.6)";

    public bool ValidInput { get; } = false;
    public Section6_1_6(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod)
    {
      BeamSection = beamSection;
      GammaM = gammaM;
      Eq_kMod = eq_Kmod;
      ValidInput = CheckInput();
      Calculate();
    }

    public BeamSection BeamSection { get; }
    public Eq_Kmod Eq_kMod { get; }
    public double GammaM { get; }

    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }

    public double km { get; private set; }
    public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmyd { get; private set; }
    public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmzd { get; private set; }
    public Eq_SigmaMyd? Eq_SigmaMyd {  get; private set; }
    public Eq_SigmaMzd? Eq_SigmaMzd {  get; private set; }

    public Eq6_11_BendingUtilization? Eq6_11_BendingUtilization {  get; private set; }
    public Eq6_12_BendingUtilization? Eq6_12_BendingUtilization { get; private set; }

    public int EquationNo { get; } = 1020;

    public EquationType EquationType => EquationType.CrossSectionCheck;

    private void  Calculate() {
      if (ValidInput)
      {
        var materialType = BeamSection.TimberMaterial.Type;
        var timberSection = BeamSection.TimberSection;

        // Signed moments are passed on; both utilization equations take absolute values, so the
        // direction of a moment does not change the result.
        var sigmaMyd_calculator = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
        var sigmaMyd = sigmaMyd_calculator.Sigma;

        var sigmaMzd_calculator = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
        var sigmaMzd = sigmaMzd_calculator.Sigma;

        var kh_my = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.StrongAxisBending);

        // Item1 is the strength value and Item2 is passed on as the characteristic-strength name;
        // true is paired with the strong-axis kh and false with the weak-axis kh.
        var fmk_my = BeamSection.TimberMaterial.GetBendingStrength(true);
        var fmyd_calculator = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmk_my.Item1, kh_my.kh, designResistanceName: "f_{m,y,d}", characteristicResistanceName: fmk_my.Item2);


        var kh_mz = Eq_kh.GetEq_kh(timberSection, BeamSection.TimberMaterial, LoadType.WeakAxisBending);

        var fmk_mz = BeamSection.TimberMaterial.GetBendingStrength(false);
        var fmzd_calculator = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmk_mz.Item1, kh_mz.kh, designResistanceName: "f_{m,z,d}", characteristicResistanceName: fmk_mz.Item2);

        var fmyd = fmyd_calculator.Rd;
        var fmzd = fmzd_calculator.Rd;


        // km is 0.7 only for rectangular sections of solid timber, glulam or LVL; in every other case
        // it is 1.
        km = timberSection.GetKmFactor(materialType);

        // Both equation constructors throw if either design strength is not positive. CheckInput
        // rules out a non-positive characteristic strength about either axis, so no zero strength
        // reaches these constructors.
        Eq6_11_BendingUtilization = new Eq6_11_BendingUtilization(sigmaMyd, fmyd, sigmaMzd, fmzd, km);
        Eq6_12_BendingUtilization = new Eq6_12_BendingUtilization(sigmaMyd, fmyd, sigmaMzd, fmzd, km);

        // Both equations are evaluated for every valid input and their ratios are merged by the
        // helper; with stresses 8 and 3, strengths 20 and km 0.7, it receives 0.505 and 0.43.
        Utilization = UtilizationCalculator.GetCombinedUtilization(Eq6_11_BendingUtilization.Utilization, Eq6_12_BendingUtilization.Utilization);

        // These properties are filled only after both equations are built, so if either
        // constructor throws they stay null.
        Eq2_17_DesignResistanceFmyd = fmyd_calculator;
        Eq2_17_DesignResistanceFmzd = fmzd_calculator;
        Eq_SigmaMyd = sigmaMyd_calculator;
        Eq_SigmaMzd = sigmaMzd_calculator;
      }
      // Runs on valid and rejected input alike; its tuple overwrites the combined Utilization set
      // above.
      var calculationParameters = this.GetCalculationParameters("Bending Moment is not checked");

      Calculated = calculationParameters.Item1;
      Utilization = calculationParameters.Item2;
      ErrorMessage = calculationParameters.Item3;

    }
    private bool CheckInput()
    {
      // A single nonzero moment is enough: MyEd = 5 with MzEd = 0 passes, and the input is
      // rejected only when both moments are zero.
      if (GammaM <= 0)
        return false;
      else if (BeamSection == null)
        return false;
      else if (BeamSection.TimberSection == null)
        return false;
      else if(BeamSection.TimberMaterial.GetBendingStrength(true).Item1 <= 0 || BeamSection.TimberMaterial.GetBendingStrength(false).Item1 <= 0)
        return false;
      else if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0)
        return false;

      return true;
    }
  }

  /// <summary>
  /// Holds the km extension used by the bending check; the result depends only on the section's
  /// runtime type and the material type, not on any dimensions.
  /// </summary>
  internal static class Section6_1_6_kmFactor
  {
    /// <summary>
    /// Formula 6.32
    /// </summary>
    /// <param name="timberSection"></param>
    /// <param name="materialType"></param>
    /// <returns></returns>
    internal static double GetKmFactor(this ITimberSection timberSection, MaterialType materialType)
    {

      if (timberSection is not RectangularTimberSection)
      {
        return 1;
      }
      else if (timberSection is RectangularTimberSection rectangularTimberSection)
      {
        // The switch has no default branch, so an unlisted material type leaves it and reaches the
        // return of 1 below.
        switch (materialType)
        {
          case MaterialType.LVL:
          case MaterialType.SolidTimber:
          case MaterialType.GluedLaminatedTimber:
            {
              return 0.7;
            }
        }
        return 1;
      }
      return 1;

    }
  }
}
