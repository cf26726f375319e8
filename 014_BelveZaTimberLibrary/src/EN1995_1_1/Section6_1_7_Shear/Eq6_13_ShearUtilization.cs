/*
 * Computes the design shear ratio as the magnitude of the design shear stress over the design
 * shear strength, validating both in the constructor and calculating once.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear
{
  public class Eq6_13_ShearUtilization : Eq_UtilizationBase
  {
    public string Equation { get; } = "Eq. 6.13";

    public override string EquationLatexString { get; private protected set; } = @"\frac{\tau_{d}}{f_{vd}}";

    public Eq6_13_ShearUtilization(double tau_d, double fvd)
    {
      this.tau_d = tau_d;
      this.fvd = fvd;

      if (double.IsNaN(this.tau_d))
        throw new Exception($"tau_d is out of range - {this.tau_d}");
      if (this.fvd <= 0 || double.IsNaN(this.fvd))
        throw new Exception($"fvd is out of range - {this.fvd}");


      Calculate();
    }

    public double tau_d { get; }
    public double fvd { get; }
    private void Calculate()
    {
      if (!double.IsNaN(fvd) && fvd > 0)
      {
        // Example: a shear stress of -1.2 against a strength of 2.4 gives 0.5.
        Utilization = Math.Abs(tau_d) / fvd;
      }
      else
      {
        Utilization = double.NaN;
      }
    }
  }
}
