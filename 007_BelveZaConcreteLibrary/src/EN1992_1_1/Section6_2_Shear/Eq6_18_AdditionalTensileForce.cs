/*
 * Computes the extra tensile force as half the shear magnitude times cot θ, once in the
 * constructor. The sign of VEd is dropped, so VEd = -200 with cot θ = 2.5 gives 250. The display
 * method appends that force, formatted by the given converter, to the equation text.
 */
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq6_18_AdditionalTensileForce
{
    internal Eq6_18_AdditionalTensileForce(double VEd, double cotTheta)
    {
        this.VEd = VEd;
        this.CotTheta = cotTheta;
        this.DeltaF_td = 0.5 * Math.Abs(this.VEd) * CotTheta;
    }
    
    public string EquationLatexString { get; } = $"\\Delta F_{{td}} = \\frac{{1}}{{2}} \\cdot V_{{Ed}} \\cdot cot(\\theta)";

    public string EquationNo { get; } = $"Eq. 6.18";
    
    public double VEd { get; }
    public double CotTheta { get; }
    public double DeltaF_td { get; }
    
    public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<Force> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(DeltaF_td);
    }
}
