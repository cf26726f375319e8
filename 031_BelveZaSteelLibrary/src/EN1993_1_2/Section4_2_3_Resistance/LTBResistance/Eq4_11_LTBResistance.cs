/*
 * Computes a fire-situation lateral-torsional buckling moment resistance from the reduction factor
 * chiLt_fi, the plastic modulus Wpl_y, the temperature factor ky_Theta, the yield strength Fy and
 * the partial factor GammeMFi. The result is worked out once, during construction, and held in
 * MbfiRd. The equation strings and GetEquationLatexStringWithResults present that value for
 * display.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;

public class Eq4_11_LTBResistance : IEq_LTBResistance
{
    public Eq4_11_LTBResistance(double fy, double chiLt_fi, double wpl_y, double gammeMFi, double ky_Theta)
    {
        Fy = fy;
        this.chiLt_fi = chiLt_fi;
        Wpl_y = wpl_y;
        GammeMFi = gammeMFi;
        this.ky_Theta = ky_Theta;

        // MbfiRd is get-only, so it must be computed here, after every input has been stored; a
        // changed input needs a new instance.
        MbfiRd = getEq4_11();
    }

    public double Fy { get; }
    public double Wpl_y { get; }
    public double chiLt_fi { get; }
    public double GammeMFi { get; }
    public double ky_Theta { get; }

    public double MbfiRd { get; }

    public string EquationRtfString { get; } = @"MbfiθRd = χLTfi * Wpl_y * kyθ * fy / γMfi";

    public string EquationLatexString { get; } =
        @"M_{b,fi,\theta,Rd} = \chi_{LT,fi} \cdot W_{pl,y} \cdot k_{y,\theta} \cdot \frac{f_y}{\gamma_{M,fi}}";

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MbfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.11";

    /// <summary>
    /// Returns NaN unless every input is a number above zero, except ky_Theta, which may be zero
    /// and then gives 0. Example: 0.5 * 0.001 * 0.6 * 355e6 / 1.0 = 106500.
    /// </summary>
    private double getEq4_11()
    {
        var MbfiRd = double.NaN;
        if (chiLt_fi > 0 && !double.IsNaN(chiLt_fi) && Wpl_y > 0 && !double.IsNaN(Wpl_y) && GammeMFi > 0 &&
            !double.IsNaN(GammeMFi) && Fy > 0 && !double.IsNaN(Fy) && ky_Theta >= 0 && !double.IsNaN(ky_Theta))
        {
            MbfiRd = chiLt_fi * Wpl_y * ky_Theta * Fy / GammeMFi;
            return MbfiRd;
        }

        return MbfiRd;
    }
}
