/*
 * Checks a member under combined axial force and biaxial bending in fire by adding three ratios:
 * axial force over a resistance scaled by ChiZFi, major-axis moment over a resistance scaled by
 * ChiLTfi and Wply, and minor-axis moment over a resistance using Wplz. All of the work happens in
 * the constructor. It stores the inputs, rejects invalid ones, clamps the two interaction factors,
 * then computes Utilization and, from that value, UtilizationString. The object cannot be changed
 * afterwards, so different loads need a new instance.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression 
{
  public class Eq4_21b
  {
    /// <summary>
    /// Inputs are plain doubles in whatever consistent unit set the caller uses. No conversion
    /// happens here, so forces, section properties and strengths must already agree.
    /// </summary>
    public Eq4_21b
    (
      double nfiEd, 
      double chiZFi, 
      double a,
      double kLT,
      double myfiEd, 
      double chiLTfi,
      double wply,
      double kz,
      double mzfiEd,
      double wplz,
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
      Wply = wply;
      this.kz = kz;
      MzfiEd = mzfiEd;
      Wplz = wplz;
      this.kyTheta = kyTheta;
      this.fy = fy;
      GammaMfi = gammaMfi;

      // Load effects may be zero or negative because only their magnitudes enter the sum. NaN is
      // the only value rejected for them.
      if (double.IsNaN(NfiEd)) throw new ArgumentException($"NfiEd value out of range - {NfiEd}");
      if (double.IsNaN(MyfiEd)) throw new ArgumentException($"MyfiEd value out of range - {MyfiEd}");
      if (double.IsNaN(MzfiEd)) throw new ArgumentException($"NfiEd value out of range - {MzfiEd}");
      // Every factor that ends up in a denominator must be strictly positive. This keeps each
      // resistance term finite and nonzero.
      if ((ChiZFi <= 0) || double.IsNaN(ChiZFi)) throw new ArgumentException($"ChiMinFi value out of range - {ChiZFi}");
      if ((ChiLTfi <= 0) || double.IsNaN(ChiLTfi)) throw new ArgumentException($"ChiLTfi value out of range - {ChiLTfi}");
      if ((A <= 0) || double.IsNaN(A)) throw new ArgumentException($"A value out of range - {A}");
      if ((Wply <= 0) || double.IsNaN(Wply)) throw new ArgumentException($"Wply value out of range - {Wply}");
      if ((Wplz <= 0) || double.IsNaN(Wplz)) throw new ArgumentException($"Wplz value out of range - {Wplz}");
      // kLT and kz are only checked for NaN here. Negative values are accepted and raised to zero
      // a few lines below.
      if (double.IsNaN(this.kLT)) throw new ArgumentException($"ky value out of range - {this.kLT}");
      if (double.IsNaN(this.kz)) throw new ArgumentException($"kz value out of range - {this.kz}");
      if ((this.kyTheta <= 0) || double.IsNaN(this.kyTheta)) throw new ArgumentException($"kyTheta value out of range - {this.kyTheta}");
      if ((GammaMfi <= 0) || double.IsNaN(GammaMfi)) throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
      if ((this.fy <= 0) || double.IsNaN(this.fy)) throw new ArgumentException($"fy value out of range - {this.fy}");
      // Clamping runs after validation and before GetUtilization. A negative factor therefore
      // removes its moment term rather than subtracting from the total; for example kLT = -0.3
      // becomes 0.
      if (this.kLT < 0) this.kLT = 0;
      if (this.kz < 0) this.kz = 0;

      // GetUtilizationString reads Utilization, so Utilization must be assigned first.
      Utilization = GetUtilization();
      UtilizationString = GetUtilizationString();
    }

    public double NfiEd { get; }
    public double ChiZFi { get; }
    public double A { get; }
    public double kLT { get; }
    public double MyfiEd { get; }
    public double Wply { get; }
    public double ChiLTfi { get; }
    public double kz { get; }
    public double MzfiEd { get; }
    public double Wplz { get; }
    public double kyTheta { get; }
    public double fy { get; }
    public double GammaMfi { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }

    /// <summary>
    /// The LaTeX text is assembled from the three static fragments when the object is constructed.
    /// It shows signed load symbols, while the computed value uses absolute magnitudes.
    /// </summary>
    public string EquationLatexString { get; } = $"{LatexStringNfiEd} + {LatexStringMyfiEd} + {LatexStringMzfiEd}";
    public string EquationNo { get; } = "Eq. 4.21b";

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
      // Appends the numeric result, formatted by the shared helper and optionally passed through a
      // unit converter.
      return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double GetUtilization()
    {
      // All three denominators share kyTheta * fy / GammaMfi, and only the first two carry a
      // reduction factor. Example: ChiZFi = 0.5, A = 1000, kyTheta = 0.5, fy = 2 and GammaMfi = 1
      // give denom1 = 500, so NfiEd = -100 contributes 0.2.
      double denom1 = ChiZFi * A * kyTheta * fy / GammaMfi;
      double denom2 = ChiLTfi * Wply * kyTheta * fy / GammaMfi;
      double denom3 = Wplz * kyTheta * fy / GammaMfi;

      // Each term uses a magnitude, so the sign of a load never lowers the result. A total above 1
      // exceeds the limit printed in UtilizationString.
      double utilization = Math.Abs(NfiEd / denom1) + kLT * Math.Abs(MyfiEd) / denom2 + kz * Math.Abs(MzfiEd) / denom3;
      return utilization;
    }

    
    private string GetUtilizationString()
    {
      // NaN can still arise from infinite inputs, for instance a zero factor multiplied by an
      // infinite moment, and that case returns an empty string. Math.Round rounds halves to even,
      // so 0.125 prints as 0.12, and the number is formatted in the current culture.
      if (!double.IsNaN(Utilization))
      {
        double utilization = Math.Round(Utilization, 2);
        return $"{utilization} ≤ 1.00";
      }

      return "";
    }



    private static string LatexStringNfiEd { get; } = "\\frac{N_{fi,Ed}}{\\chi_{z,fi} \\cdot A \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMyfiEd { get; } = "k_{LT} \\cdot \\frac{M_{y,fi,Ed}}{\\chi_{LT,fi} \\cdot W_{pl,y} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMzfiEd { get; } = "k_{z} \\cdot \\frac{M_{z,fi,Ed}}{W_{pl,z} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
  }
}
