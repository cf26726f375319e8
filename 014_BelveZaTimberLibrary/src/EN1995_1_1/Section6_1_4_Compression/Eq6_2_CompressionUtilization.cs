/*
 * Computes the design compression ratio as the magnitude of the design compressive stress over the
 * design compressive strength, checking both inputs in the constructor and calculating once.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression
{
  public class Eq6_2_CompressionUtilization : Eq_UtilizationBase
  {
    public string Equation { get; } = "Eq. 6.2";
    public override string EquationLatexString { get; private protected set; } = @"\frac{\sigma_{c,0,d}}{f_{c,0,d}}";
    public Eq6_2_CompressionUtilization(double sigmaC0d, double fC0d)
    {
      SigmaC0d = sigmaC0d;
      this.fC0d = fC0d;

      if (double.IsNaN(SigmaC0d))
        throw new Exception($"SigmaT0d is out of range - {SigmaC0d}");
      if (this.fC0d <= 0 || double.IsNaN(this.fC0d))
        throw new Exception($"fT0d is out of range - {this.fC0d}");


      Calculate();
    }

    public double SigmaC0d { get; }
    public double fC0d { get; }
    private void Calculate()
    {
      if (!double.IsNaN(fC0d) && fC0d > 0)
      {
        // Example: a stress of -9 against a strength of 18 gives 0.5; the sign does not matter.
        Utilization = Math.Abs(SigmaC0d) / fC0d;
      }
      else
      {
        Utilization = double.NaN;
      }
    }
  }
}
