/*
 * Runs the minimum-buckling fire interaction check on effective section properties, Aeff, Weffy
 * and Weffz, with strength reduced by kp02_Theta. Each moment term is also increased by an extra
 * moment equal to the axial force times an eccentricity, e_Ny or e_Nz. The constructor stores and
 * validates the inputs, clamps ky and kz, then calls GetUtilization. That call both returns the
 * total and sets DeltaMyEd and DeltaMzEd as a side effect. UtilizationString is derived from the
 * finished total.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
  public class Eq4_21cClass4
  {
    /// <summary>
    /// Parameters are raw doubles in one consistent unit set. The eccentricities must share the
    /// length unit implied by the moments, because they are multiplied by NfiEd.
    /// </summary>
    public Eq4_21cClass4
    (
      double NfiEd,
      double chiMinFi,
      double Aeff,
      double ky,
      double MyfiEd,
      double Weffy,
      double kz,
      double MzfiEd,
      double Weffz,
      double kp02_Theta,
      double fy,
      double gammaMfi,
      double e_Ny,
      double e_Nz
    )
    {
      this.NfiEd = NfiEd;
      ChiMinFi = chiMinFi;
      this.Aeff = Aeff;
      this.ky = ky;
      this.MyfiEd = MyfiEd;
      this.Weffy = Weffy;
      this.kz = kz;
      this.MzfiEd = MzfiEd;
      this.Weffz = Weffz;
      this.kp02_Theta = kp02_Theta;
      this.fy = fy;
      GammaMfi = gammaMfi;
      this.e_Ny = e_Ny;
      this.e_Nz = e_Nz;

      // Loads may be negative or zero; the checks refuse NaN only.
      if (double.IsNaN(this.NfiEd)) throw new ArgumentException($"NfiEd value out of range - {this.NfiEd}");
      if (double.IsNaN(this.MyfiEd)) throw new ArgumentException($"MyfiEd value out of range - {this.MyfiEd}");
      if (double.IsNaN(this.MzfiEd)) throw new ArgumentException($"NfiEd value out of range - {this.MzfiEd}");
      // ChiMinFi, the effective properties, kp02_Theta, GammaMfi and fy must be strictly positive,
      // so that no resistance becomes zero or negative.
      if ((ChiMinFi <= 0) || double.IsNaN(ChiMinFi)) throw new ArgumentException($"ChiMinFi value out of range - {ChiMinFi}");
      if ((this.Aeff <= 0) || double.IsNaN(this.Aeff)) throw new ArgumentException($"Aeff value out of range - {this.Aeff}");
      if ((this.Weffy <= 0) || double.IsNaN(this.Weffy)) throw new ArgumentException($"Weffy value out of range - {this.Weffy}");
      if ((this.Weffz <= 0) || double.IsNaN(this.Weffz)) throw new ArgumentException($"Weffz value out of range - {this.Weffz}");
      if (double.IsNaN(this.ky)) throw new ArgumentException($"ky value out of range - {this.ky}");
      if (double.IsNaN(this.kz)) throw new ArgumentException($"kz value out of range - {this.kz}");
      if ((this.kp02_Theta <= 0) || double.IsNaN(this.kp02_Theta)) throw new ArgumentException($"kp02_Theta value out of range - {this.kp02_Theta}");
      if ((GammaMfi <= 0) || double.IsNaN(GammaMfi)) throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
      if ((this.fy <= 0) || double.IsNaN(this.fy)) throw new ArgumentException($"fy value out of range - {this.fy}");
      // Eccentricities may be zero or negative; only NaN is rejected. A zero eccentricity adds no
      // extra moment.
      if (double.IsNaN(e_Ny)) throw new ArgumentException($"e_Ny value out of range - {e_Ny}");
      if (double.IsNaN(e_Nz)) throw new ArgumentException($"e_Nz value out of range - {e_Nz}");
      // Negative interaction factors become 0, which removes the whole moment term, including its
      // extra moment. This must run before GetUtilization.
      if (this.ky < 0) this.ky = 0;
      if (this.kz < 0) this.kz = 0;

      // GetUtilization also writes DeltaMyEd and DeltaMzEd, so those two properties hold
      // meaningful values only after this line has run.
      Utilization = GetUtilization();
      UtilizationString = GetUtilizationString();
    }

    public double NfiEd { get; }
    public double ChiMinFi { get; }
    public double Aeff { get; }
    public double ky { get; }
    public double MyfiEd { get; }
    public double Weffy { get; }
    public double kz { get; }
    public double MzfiEd { get; }
    public double Weffz { get; }
    public double kp02_Theta { get; }
    public double fy { get; }
    public double GammaMfi { get; }
    public double e_Ny { get; }
    public double e_Nz { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }
    /// <summary>
    /// Holds the extra moment e_Ny * NfiEd; it keeps the sign of the product. The private setter is
    /// used only inside GetUtilization.
    /// </summary>
    public double DeltaMyEd { get; private set; }
    public double DeltaMzEd { get; private set; }

    /// <summary>
    /// Fragments show the extra moment added to each applied moment over an effective modulus.
    /// </summary>
    public string EquationLatexString { get; } = $"{LatexStringNfiEd} + {LatexStringMyfiEd} + {LatexStringMzfiEd}";
    public string EquationNo { get; } = "Eq. 4.21c";

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
      return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double GetUtilization()
    {
      // Denominators use kp02_Theta in place of a yield reduction. Example: ChiMinFi = 0.5, Aeff =
      // 800, kp02_Theta = 0.5, fy = 2 and GammaMfi = 1 give denom1 = 400.
      double denom1 = ChiMinFi * Aeff * kp02_Theta * fy / GammaMfi;
      double denom2 = Weffy * kp02_Theta * fy / GammaMfi;
      double denom3 = Weffz * kp02_Theta * fy / GammaMfi;

      // Each extra moment is the eccentricity times the signed axial force. For example, e_Ny =
      // 0.02 and NfiEd = -100 give DeltaMyEd = -2.
      DeltaMyEd = e_Ny * NfiEd;
      DeltaMzEd = e_Nz * NfiEd;

      // The applied and extra moments are added as magnitudes, so the extra moment always enlarges
      // its term. With MyfiEd = 78, DeltaMyEd = -2, ky = 1 and denom2 = 400, the major-axis term
      // is (78 + 2) / 400 = 0.2.
      double utilization = Math.Abs(NfiEd / denom1) + ky * (Math.Abs(MyfiEd) + Math.Abs(DeltaMyEd)) / denom2 + kz * (Math.Abs(MzfiEd) + Math.Abs(DeltaMzEd)) / denom3;
      return utilization;
    }


    private string GetUtilizationString()
    {
      // Returns an empty string for a NaN total; otherwise the value is rounded half to even to
      // two places.
      if (!double.IsNaN(Utilization))
      {
        double utilization = Math.Round(Utilization, 2);
        return $"{utilization} ≤ 1.00";
      }

      return "";
    }


    private static string LatexStringNfiEd { get; } = "\\frac{N_{fi,Ed}}{\\chi_{min,fi} \\cdot A_{eff} \\cdot k_{p,02,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMyfiEd { get; } = "k_{y} \\cdot \\frac{M_{y,fi,Ed} + \\Delta M_{y,fi,Ed}}{W_{eff,y} \\cdot k_{p,02,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMzfiEd { get; } = "k_{z} \\cdot \\frac{M_{z,fi,Ed} + \\Delta M_{z,fi,Ed}}{W_{eff,z} \\cdot k_{p,02,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
  }
}
