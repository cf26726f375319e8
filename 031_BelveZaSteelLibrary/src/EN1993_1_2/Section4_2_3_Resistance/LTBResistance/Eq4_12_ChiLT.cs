/*
 * Computes the reduction factor chiLt_fi from phiLT_Theta and LambdaLT_Theta once, in the
 * constructor, and keeps it in a get-only property.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;

public class Eq4_12_ChiLT
{
    public Eq4_12_ChiLT(double phiLT_Theta, double LambdaLT_Theta)
    {
        this.LambdaLT_Theta = LambdaLT_Theta;
        this.phiLT_Theta = phiLT_Theta;

        chiLt_fi = getEq4_12();
    }

    public double phiLT_Theta { get; }
    public double LambdaLT_Theta { get; }
    public double chiLt_fi { get; }

    public string EquationRtfString { get; } =
        @"χLTfi = 1 / (φLTθ + sqrt(φLTθ² - λLTθ²))";

    public string EquationNo { get; } = "Eq. 4.12";

    /// <summary>
    /// Returns NaN if phiLT_Theta is not positive, or if LambdaLT_Theta is negative or NaN. If
    /// LambdaLT_Theta exceeds phiLT_Theta, Math.Sqrt gets a negative argument and the result is
    /// also NaN. Example: phi 1.0 and lambda 0.8 give 1 / (1.0 + 0.6) = 0.625.
    /// </summary>
    private double getEq4_12()
    {
        var chiLt_Fi = double.NaN;
        if (phiLT_Theta > 0 && !double.IsNaN(phiLT_Theta) && LambdaLT_Theta >= 0 &&
            !double.IsNaN(LambdaLT_Theta))
        {
            chiLt_Fi = 1 /
                       (phiLT_Theta + Math.Sqrt(Math.Pow(phiLT_Theta, 2) - Math.Pow(LambdaLT_Theta, 2)));
            return chiLt_Fi;
        }

        return chiLt_Fi;
    }
}
