/*
 * Runs the single-axis shear check through a shared base; each subclass supplies the shear force,
 * the axis flag, the description, the equation number and the axis labels for the LaTeX text. The
 * base constructor derives kcr from the design code, the exposure flag and the material's shear
 * strength, and then validates and calculates. The section's calculator gives tau_d from VEd and
 * kcr, the shear strength becomes a design strength with kmod and gammaM, and
 * Eq6_13_ShearUtilization divides the two. GetCalculationParameters sets the final results on
 * every path.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear
{
  public abstract class Section6_1_7Base : ITimberCalculation
  {
    public abstract string Description { get; }

    public bool ValidInput { get; } = false;

    public Section6_1_7Base(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod, double VEd, DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, bool zAxis)
    {
      BeamSection = beamSection;
      GammaM = gammaM;
      Eq_kMod = eq_Kmod;
      this.VEd = VEd;
      ZAxis = zAxis;
      // kcr is fixed here, before validation, and GetShearStrength reads the axis flag, so ZAxis
      // has to be assigned first.
      kcr = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, BeamSection.TimberMaterial.GetShearStrength(ZAxis).Item1);
      // Calculate runs from this constructor and calls the abstract SetLatexStrings, so the
      // override runs before the subclass constructor body; the overrides here only touch objects
      // built in Calculate.
      ValidInput = CheckInput();

      Calculate();
    }

    public BeamSection BeamSection { get; }
    public Eq_Kmod Eq_kMod { get; }
    public double GammaM { get; }
    public double VEd { get; }
    public bool ZAxis { get; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public Eq2_17_DesignResistance? Eq2_17_DesignResistance {  get; private set; }
    public Eq_TauD? Eq_TauD {  get; private set; }
    public Eq6_13_ShearUtilization? Eq6_13_ShearUtilization { get; private set; }
    public double kcr { get;}

    public abstract int EquationNo { get; }

    public EquationType EquationType => EquationType.CrossSectionCheck;

    private void Calculate() {


      if (ValidInput)
      {
        // kcr goes to the stress calculator and not to the strength, so it changes tau_d but not
        // fvd.
        Eq_TauD = BeamSection.TimberSection.GetShearStressCalculator(VEd, kcr);
        var tau_d = Eq_TauD.tau_d;

        var fvk = BeamSection.TimberMaterial.GetShearStrength(ZAxis);
        var fvk_value = fvk.Item1;

        Eq2_17_DesignResistance = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fvk_value, designResistanceName: "f_{vd}", characteristicResistanceName: fvk.Item2);
        var fvd = Eq2_17_DesignResistance.Rd;

        Eq6_13_ShearUtilization = new Eq6_13_ShearUtilization(tau_d, fvd);


        Utilization = Eq6_13_ShearUtilization.Utilization;

        // Called only on the valid path, which is why the overrides may use the null-forgiving
        // operator on Eq_TauD and Eq6_13_ShearUtilization.
        SetLatexStrings();
      }

      // Its tuple overwrites Utilization whether or not the check ran.
      var calculationParameters = this.GetCalculationParameters("Shear is not checked");
      Calculated = calculationParameters.Item1;
      Utilization = calculationParameters.Item2;
      ErrorMessage = calculationParameters.Item3;
    }

    private bool CheckInput()
    {
      // A negative shear force passes and only exactly zero is rejected; the shear ratio uses the
      // magnitude.
      if (GammaM <= 0)
        return false;
      else if (VEd == 0)
        return false;
      else if (BeamSection == null)
        return false;
      else if (BeamSection.TimberSection == null)
        return false;
      else if (BeamSection.TimberMaterial.GetShearStrength(ZAxis).Item1 <= 0 )
        return false;

      return true;
    }
    protected abstract void SetLatexStrings();
  }

  public class Section6_1_7YAxis : Section6_1_7Base
  {
    public override string Description { get; } = "Shear Y-Axis (EN1995-1-1 6.1.7)";
    public override int EquationNo { get;} = 1031;
    /// <summary>
    /// Uses VyEd with ZAxis false, so both the strength and kcr come from GetShearStrength(false).
    /// </summary>
    public Section6_1_7YAxis(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod, DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation) : base(beamSection, gammaM, eq_Kmod, beamSection.SectionalForce.VyEd, designCode, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, false)
    {

    }
    protected override void SetLatexStrings()
    {
      Eq_TauD!.SetEquationLatexStringWithDelimiter("y");
      Eq6_13_ShearUtilization!.SetEquationLatexStringForYDelimiter();
    }
  }

  public class Section6_1_7ZAxis : Section6_1_7Base {
    public override string Description { get; } = "Shear Z-Axis (EN1995-1-1 6.1.7)";
    public override int EquationNo { get; } = 1030;
    /// <summary>
    /// Uses VzEd with ZAxis true; the two subclasses differ in force, flag, description, equation
    /// number and labels.
    /// </summary>
    public Section6_1_7ZAxis(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod, DesignCode designCode, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation) : base(beamSection, gammaM, eq_Kmod, beamSection.SectionalForce.VzEd, designCode, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, true)
    {

    }
    protected override void SetLatexStrings()
    {
      Eq_TauD!.SetEquationLatexStringWithDelimiter("z");
      Eq6_13_ShearUtilization!.SetEquationLatexStringForZDelimiter();
    }

  }
}
