/*
 * Class 4 variant of the buckling moment resistance: the effective modulus Weff_y replaces the
 * section modulus, and kp02_Theta replaces the yield reduction factor. The result is computed
 * once, in the constructor, and held in MbfiRd for the display helpers.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;

public class Eq4_19_LTBResistance_Class4 : IEq_LTBResistance
{
    /// <summary>
    /// The arguments are not checked here; invalid ones show up only as a NaN MbfiRd.
    /// </summary>
    public Eq4_19_LTBResistance_Class4(double fy, double chiLt_fi, double weff_y, double gammeMFi, double kp02_Theta)
    {
        Fy = fy;
        this.chiLt_fi = chiLt_fi;
        Weff_y = weff_y;
        GammeMFi = gammeMFi;
        this.kp02_Theta = kp02_Theta;

        MbfiRd = getEq4_19();
    }

    public double Fy { get; }
    public double Weff_y { get; }
    public double chiLt_fi { get; }
    public double GammeMFi { get; }
    public double kp02_Theta { get; }

    public double MbfiRd { get; }

    public string EquationRtfString { get; } = @"MbfiθRd = χLTfi * Weff_y * kp02θ * fy / γMfi";

    public string EquationLatexString { get; } =
        @"M_{b,fi,\theta,Rd} = \chi_{LT,fi} \cdot W_{eff,y} \cdot k_{p0.2,\theta} \cdot \frac{f_y}{\gamma_{M,fi}}";

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MbfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.19";

    /// <summary>
    /// kp02_Theta may be 0, which gives 0; every other input must be a number above zero. Example:
    /// 0.6 * 0.0005 * 0.7 * 355e6 / 1.0 = 74550.
    /// </summary>
    private double getEq4_19()
    {
        var MbfiRd = double.NaN;
        if (chiLt_fi > 0 && !double.IsNaN(chiLt_fi) && Weff_y > 0 && !double.IsNaN(Weff_y) && GammeMFi > 0 &&
            !double.IsNaN(GammeMFi) && Fy > 0 && !double.IsNaN(Fy) && kp02_Theta >= 0 && !double.IsNaN(kp02_Theta))
        {
            MbfiRd = chiLt_fi * Weff_y * kp02_Theta * Fy / GammeMFi;
            return MbfiRd;
        }

        return MbfiRd;
    }
}
