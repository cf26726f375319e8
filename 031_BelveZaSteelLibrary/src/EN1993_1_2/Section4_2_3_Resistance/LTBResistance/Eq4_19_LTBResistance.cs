/*
 * Computes the same buckling moment resistance as Eq4_11_LTBResistance, but with the elastic
 * modulus Wel_y in place of the plastic one. The value is fixed in MbfiRd at construction, and the
 * LaTeX helpers format it for display.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;

public class Eq4_19_LTBResistance : IEq_LTBResistance
{
    public Eq4_19_LTBResistance(double fy, double chiLt_fi, double wel_y, double gammeMFi, double ky_Theta)
    {
        Fy = fy;
        this.chiLt_fi = chiLt_fi;
        Wel_y = wel_y;
        GammeMFi = gammeMFi;
        this.ky_Theta = ky_Theta;

        MbfiRd = getEq4_19();
    }

    public double Fy { get; }
    public double Wel_y { get; }
    public double chiLt_fi { get; }
    public double GammeMFi { get; }
    public double ky_Theta { get; }

    public double MbfiRd { get; }

    public string EquationRtfString { get; } = @"MbfiθRd = χLTfi * Wel_y * kyθ * fy / γMfi";

    public string EquationLatexString { get; } =
        @"M_{b,fi,\theta,Rd} = \chi_{LT,fi} \cdot W_{el,y} \cdot k_{y,\theta} \cdot \frac{f_y}{\gamma_{M,fi}}";

    /// <summary>
    /// Joins the fixed formula text, " = " and the converter's rendering of MbfiRd. A NaN result is
    /// passed on to the converter unchanged.
    /// </summary>
    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MbfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.19";

    /// <summary>
    /// Gives NaN for any input that is NaN or not above zero, except ky_Theta, which may be 0.
    /// Example: 0.4 * 0.0008 * 0.5 * 275e6 / 1.0 = 44000.
    /// </summary>
    private double getEq4_19()
    {
        var MbfiRd = double.NaN;
        if (chiLt_fi > 0 && !double.IsNaN(chiLt_fi) && Wel_y > 0 && !double.IsNaN(Wel_y) && GammeMFi > 0 &&
            !double.IsNaN(GammeMFi) && Fy > 0 && !double.IsNaN(Fy) && ky_Theta >= 0 && !double.IsNaN(ky_Theta))
        {
            MbfiRd = chiLt_fi * Wel_y * ky_Theta * Fy / GammeMFi;
            return MbfiRd;
        }

        return MbfiRd;
    }
}
