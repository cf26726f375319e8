/*
 * Computes the design tension ratio as the magnitude of the design stress divided by the design
 * tension strength. Both numbers are checked in the constructor before the single calculation, and
 * the result is read from the inherited Utilization property.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension
{
  public class Eq6_1_TensionUtilization : Eq_UtilizationBase
  {
    public string Equation { get; } = "Eq. 6.1";
    public override string EquationLatexString { get; private protected set; } = @"\frac{\sigma_{t,0,d}}{f_{t,0,d}}";
    public Eq6_1_TensionUtilization(double sigmaT0d, double fT0d)
    {
      SigmaT0d = sigmaT0d;
      this.fT0d = fT0d;
      
      if (double.IsNaN(SigmaT0d))
        throw new Exception($"SigmaT0d is out of range - {SigmaT0d}");
      if (this.fT0d <= 0 || double.IsNaN(this.fT0d))
        throw new Exception($"fT0d is out of range - {this.fT0d}");


      Calculate();
    }

    public double SigmaT0d { get; }
    public double fT0d { get; }
    private void Calculate()
    {
      if (!double.IsNaN(fT0d) && fT0d > 0)
      {
        // Example: a stress of -6 with a strength of 12 gives 0.5, because the sign is dropped.
        Utilization = Math.Abs(SigmaT0d)/fT0d;
      }
      else
      {
        Utilization = double.NaN;
      }
    }
  }
}
