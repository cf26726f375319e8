/*
 * Gives the shear utilization |VEd|/VRd, computed once in the constructor. A VRd that is NaN, zero
 * or negative yields NaN instead of a division. VEd = -120 with VRd = 150 gives 0.8. The LaTeX
 * method appends the stored value, formatted by GetUtilizationString, to the equation text.
 */
using GarveZa.Library;
using GarveZa.Library.Units;
using static BelveZa.Concrete.Library.Helpers.DisplayStringHelpers;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq_ShearUtilization : IEq_ShearUtilization
{

    internal Eq_ShearUtilization(double VEd, double VRd)
    {
        this.VEd = VEd;
        this.VRd = VRd;
        this.Utilization = GetUtilization();
    }
    
    public double VEd { get; }
    public double VRd { get; }
    public double Utilization { get; }

    public string EquationLatexString { get; } = $"\\frac{{V_{{Ed}}}}{{V_{{Rd}}}}";
    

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
            var utlilization = Math.Abs(VEd) / VRd;
            return utlilization;
        }
        return double.NaN;
    }
}
