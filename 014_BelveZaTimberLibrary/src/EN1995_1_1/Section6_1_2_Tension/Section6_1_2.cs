/*
 * Runs the tension check for a beam section entirely from the constructor, so the object is
 * finished once built. It validates the inputs, gets the design tensile stress from the section's
 * calculator, turns ft0k into a design strength with kmod, gammaM, kh and kl, and divides the two.
 * The intermediate calculators are kept on public properties for reporting and stay null when the
 * input is rejected. The final Calculated, Utilization and ErrorMessage values come from
 * GetCalculationParameters on both paths.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension
{
  public class Section6_1_2 : ITimberCalculation
  {
    public string Description { get; } = "Tension (EN1995-1-1 6.1.2)";
    public bool ValidInput { get; } = false;

    public Section6_1_2(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod, double elementLength)
    {
      BeamSection = beamSection;
      GammaM = gammaM;
      Eq_kMod = eq_Kmod;
      ElementLength = elementLength;

      // CheckInput has to run before Calculate, because Calculate reads ValidInput to decide
      // whether to compute anything.
      ValidInput = CheckInput();
      Calculate();
    }
    public BeamSection BeamSection { get; }
    public Eq_Kmod Eq_kMod { get; }
    public double GammaM { get; }
    public double ElementLength { get; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public Eq2_17_DesignResistance Eq2_17_DesignResistance {  get; private set; }
    public Eq_SigmaT0d Eq_SigmaT0d { get; private set; }
    public Eq6_1_TensionUtilization Eq6_1_TensionUtilization { get; private set; }

    public int EquationNo { get; } = 1000;

    public EquationType EquationType => EquationType.CrossSectionCheck;

    private void Calculate()
    {
      if (ValidInput)
      {
        Eq_SigmaT0d = BeamSection.TimberSection.GetTensionStressCalculator(BeamSection.SectionalForce.NEd);
        var kh = Eq_kh.GetEq_kh(BeamSection.TimberSection, BeamSection.TimberMaterial, LoadType.Tension);


        /// REMARK! this can only do kl for LVL - NOT FOR SOLID TIMBER
        var kl = 1.0;

        if (BeamSection.TimberMaterial.Type == MaterialType.LVL)
        {
          // ElementLength is read only here, so it has no effect for materials other than LVL.
          var kl_calculator = new Eq3_4_kl(BeamSection.TimberSection, BeamSection.TimberMaterial, ElementLength);
          kl = kl_calculator.kl;
        }

        var ft0k = BeamSection.TimberMaterial.ft0k;



        Eq2_17_DesignResistance = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, ft0k, kh.kh, kl, designResistanceName: "f_{t,0,d}", characteristicResistanceName: "f_{t,0,k}");
        var ftd = Eq2_17_DesignResistance.Rd;

        Eq6_1_TensionUtilization = new Eq6_1_TensionUtilization(Eq_SigmaT0d.Sigma, ftd);



        Utilization = Eq6_1_TensionUtilization.Utilization;
      }
      // Runs on both valid and rejected input; its tuple overwrites all three results, including
      // the Utilization just computed.
      var calculationParameters = this.GetCalculationParameters("Tension is not checked");
      Calculated = calculationParameters.Item1;
      Utilization = calculationParameters.Item2;
      ErrorMessage = calculationParameters.Item3;

    }
    private bool CheckInput()
    {
      // Positive NEd is tension here: NEd = 40 passes, while NEd = 0 or -40 is rejected; the
      // compression check accepts only negative values.
      if (GammaM <= 0)
        return false;
      else if (BeamSection.SectionalForce.NEd <= 0)
        return false;
      else if (BeamSection == null)
        return false;
      else if (BeamSection.TimberSection == null)
        return false;
      else if (BeamSection.TimberMaterial.ft0k <= 0)
        return false;

      return true;
    }
  }
}
