/*
 * Computes a fire-situation moment resistance as MfiRd = ky_Theta * GammeM0 / GammeMFi * MRd.
 * There are two construction paths: one derives MRd from Fy, Wpl and GammeM0 through Eq6_13_McRd,
 * and the other accepts a ready MRd. Both end in getEq4_8, which reads MRd, so MRd must be set
 * first.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

public class Eq4_8_MomentResistance : IEq_MomentResistance
{
    public Eq4_8_MomentResistance(double fy, double wpl, double gammeM0, double gammeMFi, double ky_Theta)
    {
        Fy = fy;
        Wpl = wpl;
        GammeM0 = gammeM0;
        GammeMFi = gammeMFi;
        this.ky_Theta = ky_Theta;

        Eq6_13_McRd = new Eq6_13_McRd(Fy, GammeM0, Wpl);
        MRd = Eq6_13_McRd.McRd;

        MfiRd = getEq4_8();
    }

    /// <summary>
    /// Takes MRd directly. Fy and Wpl are set to NaN and Eq6_13_McRd stays null, so callers on this
    /// path must not rely on those three members.
    /// </summary>
    public Eq4_8_MomentResistance(double MRd, double gammeM0, double gammeMFi, double ky_Theta)
    {
        GammeM0 = gammeM0;
        GammeMFi = gammeMFi;
        this.ky_Theta = ky_Theta;
        this.MRd = MRd;

        Fy = double.NaN;
        Wpl = double.NaN;

        MfiRd = getEq4_8();
    }


    public double Fy { get; }
    public double Wpl { get; }
    public double GammeM0 { get; }
    public double GammeMFi { get; }
    public double ky_Theta { get; }


    public Eq6_13_McRd Eq6_13_McRd { get; }
    public double MfiRd { get; }
    public double MRd { get; }

    public string EquationRtfString { get; } = @"MfiθRd = kyθ * γM0 / γMfi * MRd";

    public string EquationLatexString { get; } =
        @"M_{fi,\theta,Rd} = k_{y,\theta} \cdot \frac{\gamma_{M,0}}{\gamma_{M,fi}} \cdot M_{Rd}";

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.8";

    /// <summary>
    /// Fy and Wpl are not checked, so the NaN values set by the second constructor do not block the
    /// result. Example: 0.7 * 1.0 / 1.0 * 100000 = 70000.
    /// </summary>
    private double getEq4_8()
    {
        var MfiRd = double.NaN;
        if (MRd > 0 && !double.IsNaN(MRd) && GammeM0 > 0 && !double.IsNaN(GammeM0) && GammeMFi > 0 &&
            !double.IsNaN(GammeMFi) && ky_Theta >= 0 && !double.IsNaN(ky_Theta))
        {
            MfiRd = ky_Theta * GammeM0 / GammeMFi * MRd;
            return MfiRd;
        }

        return MfiRd;
    }
}
