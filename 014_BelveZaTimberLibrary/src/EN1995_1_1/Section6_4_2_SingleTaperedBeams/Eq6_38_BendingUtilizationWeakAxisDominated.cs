/*
 * Computes the weak-axis-dominated form of the tapered-beam bending utilization, where km weights
 * the strong-axis term instead of the weak-axis one. Inputs are validated and the result
 * calculated in the constructor, so Utilization and the LaTeX form are fixed on creation.
 * SetEquationLatexString later swaps strength placeholders in the current form.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;


public class Eq6_38_BendingUtilizationWeakAxisDominated : Eq_UtilizationBase, IEq_BendingUtilization
{
    public string Equation { get; } = "Eq. 6.38";
    public override string EquationLatexString { get; private protected set; } = @"k_{m} \cdot \frac{\sigma_{m,y,d}}{k_{m,\alpha} \cdot f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}}";

    /// <summary>
    /// Stresses may have any sign but not NaN; strengths, km and km_alpha must be positive and not
    /// NaN, otherwise an exception is thrown.
    /// </summary>
    public Eq6_38_BendingUtilizationWeakAxisDominated(double sigmaMyd, double fMyd, double sigmaMzd, double fMzd, double km, double km_alpha)
    {
        SigmaMyd = sigmaMyd;
        this.fMyd = fMyd;
        this.km_alpha = km_alpha;
        SigmaMzd = sigmaMzd;
        this.fMzd = fMzd;
        this.km = km;

        if (double.IsNaN(SigmaMyd))
            throw new Exception($"SigmaMyd is out of range - {SigmaMyd}");
        if (this.fMyd <= 0 || double.IsNaN(this.fMyd))
            throw new Exception($"fMyd is out of range - {this.fMyd}");
        if (this.km_alpha <= 0 || double.IsNaN(this.km_alpha))
            throw new Exception($"km is out of range - {this.km_alpha}");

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
    public double km_alpha { get; }

    private void Calculate()
    {
        // No stress on either axis gives zero utilization and keeps the full LaTeX form.
        if (SigmaMyd == 0 && SigmaMzd == 0)
        {
            Utilization = 0;
        }
        else if (SigmaMyd != 0 && double.IsNaN(fMyd) && fMyd <= 0)
        {
            Utilization = double.NaN;
            return;
        }
        else if (SigmaMzd != 0 && double.IsNaN(fMzd) && fMzd <= 0)
        {
            Utilization = double.NaN;
            return;
        }
        else
        {
            // Uses magnitudes of both stresses; for example stresses -10 and 4, strengths 20 and
            // 20, km_alpha 0.8 and km 0.7 give 0.7·10/16 + 4/20 = 0.4375 + 0.2 = 0.6375.
            Utilization = km * Math.Abs(SigmaMyd) / (km_alpha * fMyd) + Math.Abs(SigmaMzd) / fMzd;

            // With no strong-axis stress only the weak-axis term remains, so
            // SetEquationLatexString will then replace just the z-strength placeholder.
            if (SigmaMyd == 0)
            {
                EquationLatexString = @"\frac{\sigma_{m,z,d}}{f_{m,z,d}}";
            }
        }
    }

    public void SetEquationLatexString(string designStrenghtY, string designStrenghtZ)
    {
        string str = EquationLatexString.Replace("f_{m,y,d}", designStrenghtY);
        str = str.Replace("f_{m,z,d}", designStrenghtZ);
        EquationLatexString = str;
    }
}
