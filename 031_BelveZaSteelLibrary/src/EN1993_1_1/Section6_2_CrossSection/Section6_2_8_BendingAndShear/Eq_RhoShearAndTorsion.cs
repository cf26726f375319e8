/*
 * Computes the same capped factor, but always against the shear resistance reduced for torsion,
 * VplTRd. That resistance is taken from a Section6_2_7_9 check or given directly.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Eq_RhoShearAndTorsion : IEq_Rho
{
    public string EquationRtfString { get; } = "ρ = (2*VEd/VplTRd - 1)²";
    public string EquationLatexString { get; } = @"\rho = \left(\frac{2\cdot V_{Ed}}{V_{pl,T,Rd}} - 1 \right)^2";


    internal Eq_RhoShearAndTorsion(Section6_2_7_9 ShearAndTorsionCheck)
    {
        this.ShearAndTorsionCheck = ShearAndTorsionCheck;
        VEd = ShearAndTorsionCheck.VEd;
        VplTRd = ShearAndTorsionCheck.VplTRd;
        rho = getRho();
    }

    /// <summary>
    /// Without a check, the factor is always computed from the two values.
    /// </summary>
    internal Eq_RhoShearAndTorsion(double vEd, double vplTRd)
    {
        VEd = vEd;
        VplTRd = vplTRd;
        rho = getRho();
    }

    public double VEd { get; }
    public double VplTRd { get; }
    public Section6_2_7_9? ShearAndTorsionCheck { get; }
    public double rho { get; }


    public string GetEquationLatexStringWithResults()
    {
        return EquationLatexString + " = " + rho.ToString("N2");
    }

    /// <summary>
    /// A check whose utilization is at or below 0.5, or NaN, gives NaN. Above 0.5, VEd = 60 and
    /// VplTRd = 80 give (1.5 − 1)² = 0.25.
    /// </summary>
    private double getRho()
    {
        if (ShearAndTorsionCheck == null || ShearAndTorsionCheck.Utilization > 0.5)
        {
            double rho = Math.Pow(2 * Math.Abs(VEd) / VplTRd - 1, 2);
            return Math.Min(rho, 1);
        }
        else if (double.IsNaN(ShearAndTorsionCheck.Utilization))
        {
            return double.NaN;
        }
        else
        {
            return double.NaN;
        }
    }
}
