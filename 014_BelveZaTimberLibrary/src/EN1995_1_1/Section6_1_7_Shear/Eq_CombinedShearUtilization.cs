/*
 * Combines shear about both axes as the sum of each axis's squared stress-to-strength ratio,
 * validating all four inputs in the constructor before calculating once.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear
{
  public class Eq_CombinedShearUtilization : Eq_UtilizationBase
  {
    public string Equation { get; } = "DIN EN1995-1-1/NA 2013-08 NA.55";

    public override string EquationLatexString { get; private protected set; } = @"\left( \frac{\tau_{y,d}}{f_{y,vd}} \right)^2 + \left( \frac{\tau_{z,d}}{f_{z,vd}} \right)^2";

    public Eq_CombinedShearUtilization(double tau_yd, double tau_zd, double fvd_y, double fvd_z)
    {
      this.tau_yd = tau_yd;
      this.tau_zd = tau_zd;
      this.fvd_y = fvd_y;
      this.fvd_z = fvd_z;

      if (double.IsNaN(this.tau_yd))
        throw new Exception($"tau_yd is out of range - {this.tau_yd}");
      if (double.IsNaN(this.tau_zd))
        throw new Exception($"tau_zd is out of range - {this.tau_zd}");
      if (this.fvd_z <= 0 || double.IsNaN(this.fvd_z))
        throw new Exception($"fvd is out of range - {this.fvd_z}");
      if (this.fvd_y <= 0 || double.IsNaN(this.fvd_y))
        throw new Exception($"fvd_y is out of range - {this.fvd_y}");


      Calculate();
    }

    public double tau_yd { get; }
    public double tau_zd { get; }
    public double fvd_z { get; }
    public double fvd_y { get; }
    private void Calculate()
    {
      if (!double.IsNaN(fvd_z) && fvd_z > 0 && !double.IsNaN(fvd_y) && fvd_y > 0)
      {
        // Each ratio uses the stress magnitude and is squared before the two are added. Example:
        // 0.6/2.0 = 0.3 and 1.2/1.5 = 0.8 give 0.09 + 0.64 = 0.73. With shear along only one axis,
        // the result is that axis's ratio squared.
        Utilization = Math.Pow(Math.Abs(tau_yd)/fvd_y, 2) + Math.Pow((Math.Abs(tau_zd) / fvd_z), 2);
      }
      else
      {
        Utilization = double.NaN;
      }
    }
  }
}
