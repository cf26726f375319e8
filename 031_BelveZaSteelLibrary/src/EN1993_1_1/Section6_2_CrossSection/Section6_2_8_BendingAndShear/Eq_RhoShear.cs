/*
 * Computes the shear reduction factor rho = (2·|VEd|/VplRd − 1)², capped at 1, either from raw
 * forces or from a finished shear check. The interface constructor switches on the runtime type of
 * the check. It takes VcRd from a Section6_2_6, including its subclasses, or VplTRd from a
 * Section6_2_7_9, and throws for any other type.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Eq_RhoShear : IEq_Rho
{
    public string EquationRtfString { get; } = "ρ = (2*VEd/VplRd - 1)²";
    public string EquationLatexString { get; } = @"\rho = \left(\frac{2\cdot V_{Ed}}{V_{pl,Rd}} - 1 \right)^2";

    /// <summary>
    /// This overload is chosen at compile time when the argument is typed as Section6_2_6, and it
    /// reads VcRd as the resistance.
    /// </summary>
    internal Eq_RhoShear(Section6_2_6 ShearCheck)
    {
        this.ShearCheck = ShearCheck;
        VEd = ShearCheck.VEd;
        VplRd = ShearCheck.VcRd;
        rho = getRho();
    }

    internal Eq_RhoShear(ISectionCalculator ShearCheck)
    {
        this.ShearCheck = ShearCheck;

        switch (ShearCheck)
        {
            case Section6_2_6 section6_2_6:
                VEd = section6_2_6.VEd;
                VplRd = section6_2_6.VcRd;
                break;

            case Section6_2_7_9 section6_2_7_9:
                VEd = section6_2_7_9.VEd;
                VplRd = section6_2_7_9.VplTRd;
                break;

            default:
                throw new Exception("Wrong Shear check type");
        }

        rho = getRho();
    }

    /// <summary>
    /// With no check attached, ShearCheck stays null, so getRho always computes rho from the two
    /// forces.
    /// </summary>
    internal Eq_RhoShear(double vEd, double vplRd)
    {
        VEd = vEd;
        VplRd = vplRd;
        rho = getRho();
    }

    public double VEd { get; }
    public double VplRd { get; }
    public ISectionCalculator? ShearCheck { get; }
    public double rho { get; }


    public string GetEquationLatexStringWithResults()
    {
        return EquationLatexString + " = " + rho.ToString("N2");
    }

    /// <summary>
    /// rho is computed only when there is no check or the check's utilization exceeds 0.5; at or
    /// below 0.5, or NaN, it is NaN. Example: VEd = 80 and VplRd = 100 give (1.6 − 1)² = 0.36,
    /// while VEd = 150 gives 4, which is capped to 1.
    /// </summary>
    private double getRho()
    {
        if (ShearCheck == null || ShearCheck.Utilization > 0.5)
        {
            double rho = Math.Pow(2 * Math.Abs(VEd) / VplRd - 1, 2);
            return Math.Min(rho, 1);
        }
        else if (double.IsNaN(ShearCheck.Utilization))
        {
            return double.NaN;
        }
        else
        {
            return double.NaN;
        }
    }
}
