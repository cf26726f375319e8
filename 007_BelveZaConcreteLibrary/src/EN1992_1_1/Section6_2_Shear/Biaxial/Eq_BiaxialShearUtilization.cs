/*
 * Measures combined shear in two directions as |VyEd|/VyRd + |VzEd|/VzRd, computed once in the
 * constructor and kept in Utilization. The LaTeX method appends that stored number to the fixed
 * equation text.
 */
using GarveZa.Library;
using GarveZa.Library.Units;
using static BelveZa.Concrete.Library.Helpers.DisplayStringHelpers;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial;

public class Eq_BiaxialShearUtilization
{
    internal Eq_BiaxialShearUtilization(double VyEd, double VzEd, double VyRd, double VzRd)
    {
        this.VyEd = VyEd;
        this.VzEd = VzEd;
        this.VyRd = VyRd;
        this.VzRd = VzRd;

        this.Utilization = GetUtilization();
    }

    public double VyEd { get; }
    public double VzEd { get; }
    public double VyRd { get; }
    public double VzRd { get; }
    public double Utilization { get; }

    public string EquationLatexString { get; } = $"\\frac{{V_{{y,Ed}}}}{{V_{{y,Rd}}}} + \\frac{{V_{{z,Ed}}}}{{V_{{z,Rd}}}}";

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return $"{EquationLatexString}" + " = " +
               $"{GetUtilizationString(Utilization, unitConverter)}";
    }

    private double GetUtilization()
    {
        // A resistance counts only if it is a number above zero, and if either fails the result is
        // NaN with no division done. VyEd = -30, VyRd = 100, VzEd = 20 and VzRd = 80 give 0.3 +
        // 0.25 = 0.55.
        var hasApprovedVyRd = !double.IsNaN(VyRd) && VyRd > 0;
        var hasApprovedVzRd = !double.IsNaN(VzRd) && VzRd > 0;
        
        if ((hasApprovedVyRd) && (hasApprovedVzRd))
        {
            var utlilization = Math.Abs(VyEd) / VyRd + Math.Abs(VzEd) / VzRd;
            return utlilization;
        }

        return double.NaN;
    }
}
