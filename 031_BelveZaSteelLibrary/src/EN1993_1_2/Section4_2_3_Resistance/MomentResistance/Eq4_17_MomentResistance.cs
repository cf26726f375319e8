/*
 * Computes a fire-situation moment resistance in two steps. First it builds an Eq6_14_McRd from
 * Fy, GammeM0 and Wel and takes its McRd as MRd. Then it scales MRd by ky_Theta and by the ratio
 * GammeM0 / GammeMFi. The constructor order matters: MRd must be set before getEq4_17 runs,
 * because that method reads it.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

public class Eq4_17_MomentResistance : IEq_MomentResistance
{
    public Eq4_17_MomentResistance(double fy, double wel, double gammeM0, double gammeMFi, double ky_Theta)
    {
        Fy = fy;
        Wel = wel;
        GammeM0 = gammeM0;
        GammeMFi = gammeMFi;
        this.ky_Theta = ky_Theta;

        // The intermediate object stays readable through the Eq6_14_McRd property after
        // construction.
        Eq6_14_McRd = new Eq6_14_McRd(Fy, GammeM0, Wel);
        MRd = Eq6_14_McRd.McRd;

        MfiRd = getEq4_17();
    }

    public double Fy { get; }
    public double Wel { get; }
    public double GammeM0 { get; }
    public double GammeMFi { get; }
    public double ky_Theta { get; }


    public Eq6_14_McRd Eq6_14_McRd { get; }
    public double MfiRd { get; }
    public double MRd { get; }

    public string EquationRtfString { get; } = @"MfiθRd = kyθ * γM0 / γMfi * MRd";
    public string EquationLatexString { get; } = @"M_{fi,\theta,Rd} = k_{y,\theta} \cdot \frac{\gamma_{M,0}}{\gamma_{M,fi}} \cdot M_{Rd}";

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.17";

    /// <summary>
    /// A MRd or partial factor that is NaN or not above zero, or a ky_Theta that is negative or
    /// NaN, gives NaN. Example: 0.6 * 1.0 / 1.0 * 200000 = 120000.
    /// </summary>
    private double getEq4_17()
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
