/*
 * Evaluates a fire interaction check that adds an axial term reduced by ChiZFi, a major-axis
 * moment term reduced by ChiLTfi on the elastic modulus Wely, and a minor-axis term on Welz. The
 * constructor alone drives the work: it assigns the inputs, validates them, clamps kLT and kz at
 * zero, then computes Utilization followed by UtilizationString. No member changes after
 * construction.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression 
{
  public class Eq4_21d
  {
    /// <summary>
    /// No unit handling takes place, so all values must come from one consistent unit system.
    /// </summary>
    public Eq4_21d
    (
      double nfiEd, 
      double chiZFi, 
      double a,
      double kLT,
      double myfiEd,
      double chiLTfi,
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
      ChiZFi = chiZFi;
      A = a;
      this.kLT = kLT;
      MyfiEd = myfiEd;
      ChiLTfi = chiLTfi;
      Wely = wely;
      this.kz = kz;
      MzfiEd = mzfiEd;
      Welz = welz;
      this.kyTheta = kyTheta;
      this.fy = fy;
      GammaMfi = gammaMfi;

      // Design loads accept any sign; only NaN throws.
      if (double.IsNaN(NfiEd)) throw new ArgumentException($"NfiEd value out of range - {NfiEd}");
      if (double.IsNaN(MyfiEd)) throw new ArgumentException($"MyfiEd value out of range - {MyfiEd}");
      if (double.IsNaN(MzfiEd)) throw new ArgumentException($"NfiEd value out of range - {MzfiEd}");
      // Both reduction factors, A, Wely, Welz, kyTheta, GammaMfi and fy must be above zero.
      // Otherwise a denominator would be zero or would flip the sign of a term.
      if ((ChiZFi <= 0) || double.IsNaN(ChiZFi)) throw new ArgumentException($"ChiMinFi value out of range - {ChiZFi}");
      if ((ChiLTfi <= 0) || double.IsNaN(ChiLTfi)) throw new ArgumentException($"ChiLTfi value out of range - {ChiLTfi}");
      if ((A <= 0) || double.IsNaN(A)) throw new ArgumentException($"A value out of range - {A}");
      if ((Wely <= 0) || double.IsNaN(Wely)) throw new ArgumentException($"Wely value out of range - {Wely}");
      if ((Welz <= 0) || double.IsNaN(Welz)) throw new ArgumentException($"Welz value out of range - {Welz}");
      // kLT and kz pass validation even when negative; the clamp below handles that case.
      if (double.IsNaN(this.kLT)) throw new ArgumentException($"ky value out of range - {this.kLT}");
      if (double.IsNaN(this.kz)) throw new ArgumentException($"kz value out of range - {this.kz}");
      if ((this.kyTheta <= 0) || double.IsNaN(this.kyTheta)) throw new ArgumentException($"kyTheta value out of range - {this.kyTheta}");
      if ((GammaMfi <= 0) || double.IsNaN(GammaMfi)) throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
      if ((this.fy <= 0) || double.IsNaN(this.fy)) throw new ArgumentException($"fy value out of range - {this.fy}");
      // Raising negatives to 0 keeps every term non-negative. The clamp must precede
      // GetUtilization, or a negative factor would reduce the total.
      if (this.kLT < 0) this.kLT = 0;
      if (this.kz < 0) this.kz = 0;

      // Utilization is set first because the display string is built from it.
      Utilization = GetUtilization();
      UtilizationString = GetUtilizationString();
    }

    public double NfiEd { get; }
    public double ChiZFi { get; }
    public double A { get; }
    public double kLT { get; }
    public double MyfiEd { get; }
    public double Wely { get; }
    public double ChiLTfi { get; }
    public double kz { get; }
    public double MzfiEd { get; }
    public double Welz { get; }
    public double kyTheta { get; }
    public double fy { get; }
    public double GammaMfi { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }

    /// <summary>
    /// Combines the axial, lateral-torsional and minor-axis fragments into one expression.
    /// </summary>
    public string EquationLatexString { get; } = $"{LatexStringNfiEd} + {LatexStringMyfiEd} + {LatexStringMzfiEd}";
    public string EquationNo { get; } = "Eq. 4.21d";

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
      return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double GetUtilization()
    {
      // denom2 carries ChiLTfi, so lateral-torsional reduction weakens only the major-axis
      // resistance. Example: ChiLTfi = 0.8, Wely = 500, kyTheta = 0.5, fy = 2 and GammaMfi = 1
      // give denom2 = 400.
      double denom1 = ChiZFi * A * kyTheta * fy / GammaMfi;
      double denom2 = ChiLTfi * Wely * kyTheta * fy / GammaMfi;
      double denom3 = Welz * kyTheta * fy / GammaMfi;

      // With kLT = 0.96, MyfiEd = -50 and denom2 = 400, the major-axis term is 0.96 * 50 / 400 =
      // 0.12. Magnitudes prevent any cancellation between terms.
      double utilization = Math.Abs(NfiEd / denom1) + kLT * Math.Abs(MyfiEd) / denom2 + kz * Math.Abs(MzfiEd) / denom3;
      return utilization;
    }

    
    private string GetUtilizationString()
    {
      // A NaN total yields an empty string. Otherwise the total is rounded to two decimals, half
      // to even, and printed against the 1.00 limit.
      if (!double.IsNaN(Utilization))
      {
        double utilization = Math.Round(Utilization, 2);
        return $"{utilization} ≤ 1.00";
      }

      return "";
    }



    private static string LatexStringNfiEd { get; } = "\\frac{N_{fi,Ed}}{\\chi_{z,fi} \\cdot A \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMyfiEd { get; } = "k_{LT} \\cdot \\frac{M_{y,fi,Ed}}{\\chi_{LT,fi} \\cdot W_{el,y} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMzfiEd { get; } = "k_{z} \\cdot \\frac{M_{z,fi,Ed}}{W_{el,z} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
  }
}
