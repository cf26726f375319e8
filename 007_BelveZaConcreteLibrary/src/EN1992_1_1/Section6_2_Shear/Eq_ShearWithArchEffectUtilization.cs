/*
 * Gives a shear utilization with the resistance scaled by β, |VEd|/(β·VRd), computed once in the
 * constructor. Only VRd is checked, and if it is NaN, zero or negative the result is NaN. VEd =
 * 100, β = 0.5 and VRd = 400 give 100/200 = 0.5. The LaTeX method appends the stored value to the
 * equation text.
 */
using GarveZa.Library;
using GarveZa.Library.Units;
using static BelveZa.Concrete.Library.Helpers.DisplayStringHelpers;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq_ShearWithArchEffectUtilization : IEq_ShearUtilization
{

    internal Eq_ShearWithArchEffectUtilization(double VEd, double VRd, double beta)
    {
        this.VEd = VEd;
        this.VRd = VRd;
        this.Beta = beta;
        this.Utilization = GetUtilization();
    }
    
    public double VEd { get; }
    public double VRd { get; }
    public double Beta { get; }
    public double Utilization { get; }

    public string EquationLatexString { get; } = $"\\frac{{V_{{Ed}}}}{{\\beta \\cdot V_{{Rd}}}}";
    

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null) 
    {
        return $"{EquationLatexString}" + " = " +
        $"{GetUtilizationString(Utilization, unitConverter)}";
    }
    
    private double GetUtilization()
    {
        var hasApprovedVrd = !double.IsNaN(VRd) && VRd > 0;
        if (hasApprovedVrd) 
        {
            var utlilization = Math.Abs(VEd) / (Beta * VRd);
            return utlilization;
        }
        return double.NaN;
    }
}
