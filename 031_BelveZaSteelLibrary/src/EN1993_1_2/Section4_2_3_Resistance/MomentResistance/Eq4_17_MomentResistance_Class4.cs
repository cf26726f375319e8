/*
 * Class 4 counterpart of Eq4_17_MomentResistance: MRd comes from an Eq6_15_McRd built with the
 * effective modulus Weff, and kp02_Theta takes the place of the yield reduction factor. Everything
 * is computed in the constructor and exposed through get-only properties.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;

public class Eq4_17_MomentResistance_Class4 : IEq_MomentResistance
{
    public Eq4_17_MomentResistance_Class4(double fy, double weff, double gammeM0, double gammeMFi, double kp02_Theta)
    {
        Fy = fy;
        Weff = weff;
        GammeM0 = gammeM0;
        GammeMFi = gammeMFi;
        this.kp02_Theta = kp02_Theta;

        // MRd has to be assigned before getEq4_17 below, because that method checks and scales it.
        Eq6_15_McRd = new Eq6_15_McRd(Fy, GammeM0, Weff);
        MRd = Eq6_15_McRd.McRd;

        MfiRd = getEq4_17();
    }

    public double Fy { get; }
    public double Weff { get; }
    public double GammeM0 { get; }
    public double GammeMFi { get; }
    public double kp02_Theta { get; }


    public Eq6_15_McRd Eq6_15_McRd { get; }
    public double MfiRd { get; }
    public double MRd { get; }

    public string EquationRtfString { get; } = @"MfiθRd = kp02θ * γM0 / γMfi * MRd";

    public string EquationLatexString { get; } =
        @"M_{fi,\theta,Rd} = k_{p0.2,\theta} \cdot \frac{\gamma_{M,0}}{\gamma_{M,fi}} \cdot M_{Rd}";

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.17";

    /// <summary>
    /// Returns NaN when MRd, GammeM0 or GammeMFi is NaN or not above zero, or when kp02_Theta is
    /// negative or NaN. Example: kp02 0.5, both factors 1.0 and MRd 150000 give 75000.
    /// </summary>
    private double getEq4_17()
    {
        var MfiRd = double.NaN;
        if (MRd > 0 && !double.IsNaN(MRd) && GammeM0 > 0 && !double.IsNaN(GammeM0) && GammeMFi > 0 &&
            !double.IsNaN(GammeMFi) && kp02_Theta >= 0 && !double.IsNaN(kp02_Theta))
        {
            MfiRd = kp02_Theta * GammeM0 / GammeMFi * MRd;
            return MfiRd;
        }

        return MfiRd;
    }
}
