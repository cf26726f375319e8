/*
 * Computes the interaction factor ky as 1 minus MuY times the axial force magnitude over an axial
 * resistance reduced by ChiYFi. The value is fixed in the constructor after the inputs are
 * validated.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression 
{
  internal class Eq_ky
  {
    public Eq_ky
    (
      double muY,
      double NfiEd,
      double chiYFi,
      double A,
      double kyTheta,
      double fy,
      double gammaMfi
    )
    {
      MuY = muY;
      this.NfiEd = NfiEd;
      ChiYFi = chiYFi;
      this.A = A;
      this.kyTheta = kyTheta;
      this.fy = fy;
      GammaMfi = gammaMfi;

      // MuY can be any non-NaN number, so its sign decides whether ky drops below or rises above
      // 1.
      if (double.IsNaN(MuY)) throw new ArgumentException($"MuY value out of range - {MuY}");
      if (double.IsNaN(this.NfiEd)) throw new ArgumentException($"NfiEd value out of range - {this.NfiEd}");
      if ((ChiYFi <= 0) || double.IsNaN(ChiYFi)) throw new ArgumentException($"ChiYFi value out of range - {ChiYFi}");
      if ((this.A <= 0) || double.IsNaN(this.A)) throw new ArgumentException($"A value out of range - {this.A}");
      if ((this.kyTheta <= 0) || double.IsNaN(this.kyTheta)) throw new ArgumentException($"kyTheta value out of range - {this.kyTheta}");
      if ((GammaMfi <= 0) || double.IsNaN(GammaMfi)) throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
      if ((this.fy <= 0) || double.IsNaN(this.fy)) throw new ArgumentException($"fy value out of range - {this.fy}");

      ky = Get_ky();
    }

    public double MuY { get; }
    public double NfiEd { get; }
    public double ChiYFi { get; }
    public double A { get; }
    public double kyTheta { get; }
    public double fy { get; }
    public double GammaMfi { get; }
    public double ky { get; }

    public string EquationLatexString { get; } = "1 - \\frac{\\mu_{y} \\cdot N_{fi,Ed}}{\\chi_{y,fi} \\cdot A \\cdot k_{y,theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";

    private double Get_ky()
    {
      // The result is not clamped and may come out negative. Example: MuY = 0.5, NfiEd = 300 and a
      // resistance of 600 give 1 - 0.25 = 0.75.
      double ky = 1 - MuY * Math.Abs(NfiEd) / (ChiYFi * A * kyTheta * fy / GammaMfi);
      return ky;
    }
  }
}
