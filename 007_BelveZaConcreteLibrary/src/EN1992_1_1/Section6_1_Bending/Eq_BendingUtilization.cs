/*
 * Computes a single-axis bending utilization, the magnitude of the design moment over the
 * resistance, and pairs it with its LaTeX formula for display; the value is evaluated once in the
 * constructor.
 */
using BelveZa.Concrete.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_1_Bending;

public class Eq_BendingUtilization
{
    public string EquationLatexString { get; private set; } = @"\frac{M_{Ed}}{M_{Rd}}";
    public double MEd { get; }
    public double MRd { get; }
    public double Utilization { get; }

    public Eq_BendingUtilization(double MEd, double MRd)
    {
        this.MEd = MEd;
        this.MRd = MRd;
        Utilization = getUtilization();
    }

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
        // A NaN, zero or negative resistance gives NaN instead of a quotient. The sign of MEd is
        // dropped, so MEd -50 with MRd 200 gives 0.25.
        if (!double.IsNaN(MRd) && MRd > 0)
        {
            double Utilization = Math.Abs(MEd) / MRd;
            return Utilization;
        }
        else
            return double.NaN;
    }
}
