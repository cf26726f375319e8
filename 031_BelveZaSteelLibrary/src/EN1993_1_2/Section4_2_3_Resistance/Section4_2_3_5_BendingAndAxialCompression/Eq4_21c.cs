/*
 * Computes a fire-situation interaction check for axial force with bending about both axes. The
 * axial term is reduced by ChiMinFi, and both moment terms use the elastic moduli Wely and Welz
 * with no further reduction factor. The constructor validates the inputs, clamps ky and kz at
 * zero, and fills Utilization and UtilizationString once. Neither can change afterwards.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression 
{
  public class Eq4_21c
  {
    /// <summary>
    /// Every argument must use the same consistent units, because the ratios are formed directly
    /// from the raw doubles.
    /// </summary>
    public Eq4_21c
    (
      double nfiEd,
      double chiMinFi,
      double a,
      double ky,
      double myfiEd,
      double wely,
      double kz,
      double mzfiEd,
      double welz,
      double kyTheta,
      double fy,
      double gammaMfi
    )
    {
      NfiEd = nfiEd;
      ChiMinFi = chiMinFi;
      A = a;
      this.ky = ky;
      MyfiEd = myfiEd;
      Wely = wely;
      this.kz = kz;
      MzfiEd = mzfiEd;
      Welz = welz;
      this.kyTheta = kyTheta;
      this.fy = fy;
      GammaMfi = gammaMfi;
      
      // Axial force and moments may take either sign; only NaN is refused.
      if (double.IsNaN(NfiEd)) throw new ArgumentException($"NfiEd value out of range - {NfiEd}");
      if (double.IsNaN(MyfiEd)) throw new ArgumentException($"MyfiEd value out of range - {MyfiEd}");
      if (double.IsNaN(MzfiEd)) throw new ArgumentException($"NfiEd value out of range - {MzfiEd}");
      // The reduction factor, the area, both moduli, kyTheta, GammaMfi and fy must all be
      // positive. Zero would make a denominator zero.
      if ((ChiMinFi <= 0) || double.IsNaN(ChiMinFi)) throw new ArgumentException($"ChiMinFi value out of range - {ChiMinFi}");
      if ((A <= 0) || double.IsNaN(A)) throw new ArgumentException($"A value out of range - {A}");
      if ((Wely <= 0) || double.IsNaN(Wely)) throw new ArgumentException($"Wely value out of range - {Wely}");
      if ((Welz <= 0) || double.IsNaN(Welz)) throw new ArgumentException($"Welz value out of range - {Welz}");
      // ky and kz accept any non-NaN value at this point; negatives are handled by the clamp that
      // follows.
      if (double.IsNaN(this.ky)) throw new ArgumentException($"ky value out of range - {this.ky}");
      if (double.IsNaN(this.kz)) throw new ArgumentException($"kz value out of range - {this.kz}");
      if ((this.kyTheta <= 0) || double.IsNaN(this.kyTheta)) throw new ArgumentException($"kyTheta value out of range - {this.kyTheta}");
      if ((GammaMfi <= 0) || double.IsNaN(GammaMfi)) throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
      if ((this.fy <= 0) || double.IsNaN(this.fy)) throw new ArgumentException($"fy value out of range - {this.fy}");
      // A negative interaction factor is replaced by 0, which drops that moment from the sum.
      // These assignments must stay ahead of GetUtilization.
      if (this.ky < 0) this.ky = 0;
      if (this.kz < 0) this.kz = 0;

      // Utilization is computed before the display string, because GetUtilizationString depends on
      // it.
      Utilization = GetUtilization();
      UtilizationString = GetUtilizationString();
    }

    public double NfiEd { get; }
    public double ChiMinFi { get; }
    public double A { get; }
    public double ky { get; }
    public double MyfiEd { get; }
    public double Wely { get; }
    public double kz { get; }
    public double MzfiEd { get; }
    public double Welz { get; }
    public double kyTheta { get; }
    public double fy { get; }
    public double GammaMfi { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }

    /// <summary>
    /// Joins the three static LaTeX fragments, one per term, with plus signs.
    /// </summary>
    public string EquationLatexString { get; } = $"{LatexStringNfiEd} + {LatexStringMyfiEd} + {LatexStringMzfiEd}";
    public string EquationNo { get; } = "Eq. 4.21c";

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
      return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double GetUtilization()
    {
      // Resistances share the factor kyTheta * fy / GammaMfi. For example, Wely = 400, kyTheta =
      // 0.5, fy = 2 and GammaMfi = 1 give denom2 = 400, so ky = 1 with MyfiEd = 80 adds 0.2.
      double denom1 = ChiMinFi * A * kyTheta * fy / GammaMfi;
      double denom2 = Wely * kyTheta * fy / GammaMfi;
      double denom3 = Welz * kyTheta * fy / GammaMfi;

      // Magnitudes are summed, so opposite-signed loads cannot cancel each other. A result of 1.00
      // or less meets the limit shown in the string.
      double utilization = Math.Abs(NfiEd / denom1) + ky * Math.Abs(MyfiEd) / denom2 + kz * Math.Abs(MzfiEd) / denom3;
      return utilization;
    }


    private string GetUtilizationString()
    {
      // Returns an empty string only for a NaN result. Otherwise the value is rounded to two
      // decimals, half to even, and formatted in the current culture.
      if (!double.IsNaN(Utilization))
      {
        double utilization = Math.Round(Utilization, 2);
        return $"{utilization} ≤ 1.00";
      }

      return "";
    }


    private static string LatexStringNfiEd { get; } = "\\frac{N_{fi,Ed}}{\\chi_{min,fi} \\cdot A \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMyfiEd { get; } = "k_{y} \\cdot \\frac{M_{y,fi,Ed}}{W_{el,y} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMzfiEd { get; } = "k_{z} \\cdot \\frac{M_{z,fi,Ed}}{W_{el,z} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
  }
}
