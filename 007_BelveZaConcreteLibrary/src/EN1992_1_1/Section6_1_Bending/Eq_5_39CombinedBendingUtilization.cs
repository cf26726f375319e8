/*
 * Computes the combined biaxial bending utilization and shows it next to its LaTeX formula. Each
 * axis ratio of design moment to resistance is raised to the exponent a, and the two results are
 * added. The constructor stores the five inputs and evaluates the sum once, so Utilization stays
 * fixed for the object's lifetime.
 */
using BelveZa.Concrete.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_1_Bending;

public class Eq_5_39CombinedBendingUtilization
{
    public string EquationLatexString { get; private set; } = @"\left(\frac{M_{y,Ed}}{M_{y,Rd}}\right)^a+\left(\frac{M_{z,Ed}}{M_{z,Rd}}\right)^a";
    public double MyEd { get; }
    public double MzEd { get; }
    public double MyRd { get; }
    public double MzRd { get; }
    /// <summary>
    /// The same exponent is applied to both ratios: with a = 2, ratios of 0.6 and 0.6 give 0.36 +
    /// 0.36 = 0.72.
    /// </summary>
    public double a { get; }
    public double Utilization { get; }

    public Eq_5_39CombinedBendingUtilization(double MyEd, double MzEd, double MyRd, double MzRd, double a)
    {
        this.MyEd = MyEd;
        this.MzEd = MzEd;
        this.MyRd = MyRd;
        this.MzRd = MzRd;
        this.a = a;
        Utilization = getUtilization();
    }

    /// <summary>
    /// Library code can replace the formula text shown by GetEquationLatexStringWithResults without
    /// changing Utilization.
    /// </summary>
    internal void SetEquationLatexString(string text)
    {
        EquationLatexString = text;
    }

    public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
    {
        return $"{EquationLatexString}" +
            $" = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
    }

    private double getUtilization()
    {
        // A NaN resistance on either axis makes the whole result NaN. Example: MyEd 30, MyRd 60,
        // MzEd 10, MzRd 40 and a 1.5 give 0.5^1.5 + 0.25^1.5 ≈ 0.354 + 0.125 = 0.479.
        if (!double.IsNaN(MyRd) && !double.IsNaN(MzRd))
        {
            var Utilization = double.Pow(double.Abs(MyEd / MyRd), a) + double.Pow(double.Abs(MzEd / MzRd), a);
            // A negative sum is reported as NaN. Ratios are taken as magnitudes, so
            // none is expected.
            if (Utilization < 0)
                return double.NaN;
            return Utilization;
        }
        else
            return double.NaN;
    }
}
