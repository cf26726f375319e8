/*
 * Computes the interaction factor kLT as 1 minus MuLT times the axial force magnitude over an
 * axial resistance built from ChiZFi, A, kyTheta, fy and GammaMfi. The constructor validates the
 * inputs and computes kLT once.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression 
{
  internal class Eq_kLT
  {
    public Eq_kLT
    (
      double muLT,
      double NfiEd,
      double chiZFi,
      double A,
      double kyTheta,
      double fy,
      double gammaMfi
    )
    {
      MuLT = muLT;
      this.NfiEd = NfiEd;
      ChiZFi = chiZFi;
      this.A = A;
      this.kyTheta = kyTheta;
      this.fy = fy;
      GammaMfi = gammaMfi;

      // MuLT is only checked for NaN, so a negative MuLT yields kLT above 1.
      if (double.IsNaN(MuLT)) throw new ArgumentException($"MuLT value out of range - {MuLT}");
      if (double.IsNaN(this.NfiEd)) throw new ArgumentException($"NfiEd value out of range - {this.NfiEd}");
      if ((ChiZFi <= 0) || double.IsNaN(ChiZFi)) throw new ArgumentException($"ChiZFi value out of range - {ChiZFi}");
      if ((this.A <= 0) || double.IsNaN(this.A)) throw new ArgumentException($"A value out of range - {this.A}");
      if ((this.kyTheta <= 0) || double.IsNaN(this.kyTheta)) throw new ArgumentException($"kyTheta value out of range - {this.kyTheta}");
      if ((GammaMfi <= 0) || double.IsNaN(GammaMfi)) throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
      if ((this.fy <= 0) || double.IsNaN(this.fy)) throw new ArgumentException($"fy value out of range - {this.fy}");

      kLT = Get_kLT();
    }

    public double MuLT { get; }
    public double NfiEd { get; }
    public double ChiZFi { get; }
    public double A { get; }
    public double kyTheta { get; }
    public double fy { get; }
    public double GammaMfi { get; }
    public double kLT { get; }

    public string EquationLatexString { get; } = "1 - \\frac{\\mu_{LT} \\cdot N_{fi,Ed}}{\\chi_{z,fi} \\cdot A \\cdot k_{y,theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";

    private double Get_kLT()
    {
      // No bounds are applied to the result, which can fall below zero. Example: MuLT = 0.2, NfiEd
      // = -100 and a resistance of 500 give 1 - 0.04 = 0.96.
      double kLT = 1 - MuLT * Math.Abs(NfiEd) / (ChiZFi * A * kyTheta * fy / GammaMfi);
      return kLT;
    }
  }
}
