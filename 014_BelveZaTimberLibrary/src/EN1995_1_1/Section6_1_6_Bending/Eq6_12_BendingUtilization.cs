/*
 * Evaluates the bending check with km applied to the strong-axis term, taking both stresses and
 * both strengths as inputs and calculating once in the constructor. It keeps a LaTeX form of the
 * formula, which Calculate may shorten and SetEquationLatexString may rename.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending
{
  public class Eq6_12_BendingUtilization : Eq_UtilizationBase, IEq_BendingUtilization
  {
    /// <summary>
    /// Equation 6.12
    /// </summary>
    public string Equation { get; } = "Eq. 6.12";
    public override string EquationLatexString { get; private protected set; } = @"k_{m} \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}}";
    public Eq6_12_BendingUtilization(double sigmaMyd, double fMyd, double sigmaMzd, double fMzd, double km)
    {
      SigmaMyd = sigmaMyd;
      this.fMyd = fMyd;
      SigmaMzd = sigmaMzd;
      this.fMzd = fMzd;
      this.km = km;

      if (double.IsNaN(SigmaMyd))
        throw new Exception($"SigmaMyd is out of range - {SigmaMyd}");
      if (this.fMyd <= 0 || double.IsNaN(this.fMyd))
        throw new Exception($"fMyd is out of range - {this.fMyd}");
      if (double.IsNaN(SigmaMzd))
        throw new Exception($"SigmaMzd is out of range - {SigmaMzd}");
      if (this.fMzd <= 0 || double.IsNaN(this.fMzd))
        throw new Exception($"fMzd is out of range - {this.fMzd}");
      if (this.km <= 0 || double.IsNaN(this.km))
        throw new Exception($"km is out of range - {this.km}");

      Calculate();
    }

    public double SigmaMyd { get; }
    public double fMyd { get; }
    public double SigmaMzd { get; }
    public double fMzd { get; }
    public double km { get; }


    private void Calculate()
    {
      // With no stress about either axis the ratio is 0 and the full formula text is kept.
      if (SigmaMyd == 0 && SigmaMzd == 0)
      {
        Utilization = 0;
      }
      else if (SigmaMyd != 0 && double.IsNaN(fMyd) && fMyd <= 0)
      {
        Utilization = double.NaN;
      }
      else if (SigmaMzd != 0 && double.IsNaN(fMzd) && fMzd <= 0)
      {
        Utilization = double.NaN;
      }
      else
      {
        // Example: stresses 8 and 3, strengths 20 and 20, and km 0.7 give 0.7·8/20 + 3/20 = 0.28 +
        // 0.15 = 0.43.
        Utilization = km * Math.Abs(SigmaMyd) / fMyd + Math.Abs(SigmaMzd) / fMzd;

        // With no strong-axis stress the first term is zero, so only the z term is shown; the
        // value is unchanged.
        if (SigmaMyd == 0)
        {
          EquationLatexString = @"\frac{\sigma_{m,z,d}}{f_{m,z,d}}";
        }
      }
    }

    /// <summary>
    /// Replaces the placeholder strength symbols in the current text, so it only works after
    /// construction; once the text is shortened, the y replacement finds nothing.
    /// </summary>
    public void SetEquationLatexString(string designStrenghtY, string designStrenghtZ)
    {
      var latexString = EquationLatexString.Replace("f_{m,y,d}", designStrenghtY);
      latexString = latexString.Replace("f_{m,z,d}", designStrenghtZ);
      EquationLatexString = latexString;
    }
  }
}
