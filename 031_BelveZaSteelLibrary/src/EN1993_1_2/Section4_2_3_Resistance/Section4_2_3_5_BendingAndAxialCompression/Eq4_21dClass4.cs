/*
 * Performs the lateral-torsional fire interaction check on effective section properties, with
 * strength reduced by the factor passed as kyTheta and stored as kp02_Theta. Extra moments equal
 * to NfiEd times e_Ny or e_Nz are added, by magnitude, to the applied moments. The constructor
 * validates the inputs, clamps kLT and kz, then runs GetUtilization. That call returns the total
 * and also sets DeltaMyEd and DeltaMzEd. UtilizationString follows from the total.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
  public class Eq4_21dClass4
  {
    /// <summary>
    /// The kyTheta argument feeds the kp02_Theta property; no property named kyTheta exists on this
    /// class. All values share one unit system.
    /// </summary>
    public Eq4_21dClass4
    (
      double NfiEd,
      double chiZFi,
      double Aeff,
      double kLT,
      double MyfiEd,
      double chiLTfi,
      double Weffy,
      double kz,
      double MzfiEd,
      double Weffz,
      double kyTheta,
      double fy,
      double gammaMfi,
      double e_Ny,
      double e_Nz
    )    
    {
      this.NfiEd = NfiEd;
      ChiZFi = chiZFi;
      this.Aeff = Aeff;
      this.kLT = kLT;
      this.MyfiEd = MyfiEd;
      ChiLTfi = chiLTfi;
      this.Weffy = Weffy;
      this.kz = kz;
      this.MzfiEd = MzfiEd;
      this.Weffz = Weffz;
      kp02_Theta = kyTheta;
      this.fy = fy;
      GammaMfi = gammaMfi;
      this.e_Ny = e_Ny;
      this.e_Nz = e_Nz;
      
      // Only NaN is rejected for the axial force and moments, because their signs do not affect
      // the sum.
      if (double.IsNaN(this.NfiEd)) throw new ArgumentException($"NfiEd value out of range - {this.NfiEd}");
      if (double.IsNaN(this.MyfiEd)) throw new ArgumentException($"MyfiEd value out of range - {this.MyfiEd}");
      if (double.IsNaN(this.MzfiEd)) throw new ArgumentException($"NfiEd value out of range - {this.MzfiEd}");
      // ChiZFi, ChiLTfi, the effective properties, kp02_Theta, GammaMfi and fy must be strictly
      // positive to keep every denominator valid.
      if ((ChiZFi <= 0) || double.IsNaN(ChiZFi)) throw new ArgumentException($"ChiMinFi value out of range - {ChiZFi}");
      if ((ChiLTfi <= 0) || double.IsNaN(ChiLTfi)) throw new ArgumentException($"ChiLTfi value out of range - {ChiLTfi}");
      if ((this.Aeff <= 0) || double.IsNaN(this.Aeff)) throw new ArgumentException($"A value out of range - {this.Aeff}");
      if ((this.Weffy <= 0) || double.IsNaN(this.Weffy)) throw new ArgumentException($"Wely value out of range - {this.Weffy}");
      if ((this.Weffz <= 0) || double.IsNaN(this.Weffz)) throw new ArgumentException($"Welz value out of range - {this.Weffz}");
      if (double.IsNaN(this.kLT)) throw new ArgumentException($"ky value out of range - {this.kLT}");
      if (double.IsNaN(this.kz)) throw new ArgumentException($"kz value out of range - {this.kz}");
      if ((kp02_Theta <= 0) || double.IsNaN(kp02_Theta)) throw new ArgumentException($"kyTheta value out of range - {kp02_Theta}");
      if ((GammaMfi <= 0) || double.IsNaN(GammaMfi)) throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
      if ((this.fy <= 0) || double.IsNaN(this.fy)) throw new ArgumentException($"fy value out of range - {this.fy}");
      // Eccentricities may take any finite sign or be zero; NaN is refused.
      if (double.IsNaN(e_Ny)) throw new ArgumentException($"e_Ny value out of range - {e_Ny}");
      if (double.IsNaN(e_Nz)) throw new ArgumentException($"e_Nz value out of range - {e_Nz}");
      // Negative factors are set to 0 before GetUtilization, so a clamped factor removes its
      // moment and its extra moment together.
      if (this.kLT < 0) this.kLT = 0;
      if (this.kz < 0) this.kz = 0;

      // DeltaMyEd and DeltaMzEd are populated here as a by-product, so they read 0 until this call
      // completes.
      Utilization = GetUtilization();
      UtilizationString = GetUtilizationString();
    }

    public double NfiEd { get; }
    public double ChiZFi { get; }
    public double Aeff { get; }
    public double kLT { get; }
    public double MyfiEd { get; }
    public double Weffy { get; }
    public double ChiLTfi { get; }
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
    /// Stores e_Ny * NfiEd, keeping its sign. It is written only by GetUtilization.
    /// </summary>
    public double DeltaMyEd { get; private set; }
    public double DeltaMzEd { get; private set; }

    /// <summary>
    /// Major-axis fragment places ChiLTfi in its denominator, matching denom2.
    /// </summary>
    public string EquationLatexString { get; } = $"{LatexStringNfiEd} + {LatexStringMyfiEd} + {LatexStringMzfiEd}";
    public string EquationNo { get; } = "Eq. 4.21d";

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
      return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double GetUtilization()
    {
      // denom1 uses ChiZFi and denom2 uses ChiLTfi, while denom3 has no reduction. Example:
      // ChiLTfi = 0.8, Weffy = 500, kp02_Theta = 0.5, fy = 2 and GammaMfi = 1 give denom2 = 400.
      double denom1 = ChiZFi * Aeff * kp02_Theta * fy / GammaMfi;
      double denom2 = ChiLTfi * Weffy * kp02_Theta * fy / GammaMfi;
      double denom3 = Weffz * kp02_Theta * fy / GammaMfi;

      // The extra moments follow the sign of NfiEd. For example, e_Nz = 0.01 and NfiEd = 200 give
      // DeltaMzEd = 2.
      DeltaMyEd = e_Ny * NfiEd;
      DeltaMzEd = e_Nz * NfiEd;

      // Applied and extra moments are added as magnitudes. With kLT = 1, MyfiEd = 70, DeltaMyEd =
      // -10 and denom2 = 400, the major-axis term is 80 / 400 = 0.2.
      double utilization = Math.Abs(NfiEd / denom1) + kLT * (Math.Abs(MyfiEd) + Math.Abs(DeltaMyEd)) / denom2 + kz * (Math.Abs(MzfiEd) + Math.Abs(DeltaMzEd)) / denom3;
      return utilization;
    }


    private string GetUtilizationString()
    {
      // NaN produces an empty string; any other total is rounded half to even to two places.
      if (!double.IsNaN(Utilization))
      {
        double utilization = Math.Round(Utilization, 2);
        return $"{utilization} ≤ 1.00";
      }

      return "";
    }


    private static string LatexStringNfiEd { get; } = "\\frac{N_{fi,Ed}}{\\chi_{z,fi} \\cdot A_{eff} \\cdot k_{p,02,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMyfiEd { get; } = "k_{LT} \\cdot \\frac{M_{y,fi,Ed} + \\Delta M_{y,fi,Ed}}{\\chi_{LT,fi} \\cdot W_{eff,y} \\cdot k_{p,02,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    private static string LatexStringMzfiEd { get; } = "k_{z} \\cdot \\frac{M_{z,fi,Ed} + \\Delta M_{z,fi,Ed}}{W_{eff,z} \\cdot k_{p,02,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
  }
}
