/*
 * Runs the compression check for a beam section from its constructor. It validates the inputs,
 * gets the design compressive stress from the section's calculator, derives the design strength
 * from fc0k with kmod and gammaM, and divides the two through Eq6_2_CompressionUtilization. The
 * calculator objects stay on public properties for reporting and remain null if the input is
 * rejected. The final results are taken from GetCalculationParameters on every path.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression
{
  public class Section6_1_4 : ITimberCalculation
  {
    public string Description { get; } = "Compression (EN1995-1-1 6.1.4)";
    public bool ValidInput { get; } = false;
    public Section6_1_4(BeamSection beamSection, double gammaM, Eq_Kmod eq_Kmod)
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
    public Eq2_17_DesignResistance Eq2_17_DesignResistance { get; private set; }
    public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }
    public Eq6_2_CompressionUtilization Eq6_2_CompressionUtilization { get; private set; }

    public int EquationNo { get; } = 1010;

    public EquationType EquationType => EquationType.CrossSectionCheck;

    private void Calculate()
    {
      if (ValidInput)
      {
        Eq_SigmaC0d = BeamSection.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);

        // Unlike the tension check, no kh or kl value is passed, and the two LaTeX names are given
        // by position rather than by name.
        Eq2_17_DesignResistance = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fc0k, "f_{c,0,d}", "f_{c,0,k}");
        var fC0d = Eq2_17_DesignResistance.Rd;

        Eq6_2_CompressionUtilization = new Eq6_2_CompressionUtilization(Eq_SigmaC0d.Sigma, fC0d);

        Utilization = Eq6_2_CompressionUtilization.Utilization;
      }

      (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Compression is not checked");
    }

    private bool CheckInput()
    {
      // Negative NEd means compression: NEd = -40 passes, while zero or any positive force is
      // rejected.
      if (GammaM <= 0)
        return false;
      else if (BeamSection.SectionalForce.NEd >= 0)
        return false;
      else if (BeamSection == null)
        return false;
      else if (BeamSection.TimberSection == null)
        return false;
      else if (BeamSection.TimberMaterial.fc0k <= 0)
        return false;

      return true;
    }
  }
}
