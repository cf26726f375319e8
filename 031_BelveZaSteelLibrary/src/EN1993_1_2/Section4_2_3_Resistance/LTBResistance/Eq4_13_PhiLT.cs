/*
 * Computes phiLt_fi from the factor alpha and the slenderness LambdaLT_Theta once, in the
 * constructor.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;

public class Eq4_13_PhiLT
{
    public Eq4_13_PhiLT(double alpha, double LambdaLT_Theta)
    {
        this.LambdaLT_Theta = LambdaLT_Theta;
        this.alpha = alpha;

        phiLt_fi = getEq4_13();
    }

    public double alpha { get; }
    public double LambdaLT_Theta { get; }
    public double phiLt_fi { get; }

    public string EquationRtfString { get; } = @"φLTfi = 1/2 * (1 + α * λLTθ + λLTθ²))";

    public string EquationNo { get; } = "Eq. 4.13";

    /// <summary>
    /// alpha must be above zero and LambdaLT_Theta at least zero, or NaN is returned. Example:
    /// alpha 0.5 and lambda 0.8 give 0.5 * (1 + 0.4 + 0.64) = 1.02.
    /// </summary>
    private double getEq4_13()
    {
        var phiLt = double.NaN;

        if (alpha > 0 && !double.IsNaN(alpha) && LambdaLT_Theta >= 0 && !double.IsNaN(LambdaLT_Theta))
        {
            phiLt = 0.5 * (1 + alpha * LambdaLT_Theta + Math.Pow(LambdaLT_Theta, 2));
            return phiLt;
        }

        return phiLt;
    }
}
