/*
 * Computes the factor alpha from the yield strength Fy once, at construction.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;

public class Eq4_14_Alpha
{
    public Eq4_14_Alpha(double fy)
    {
        Fy = fy;

        alpha = getEq4_14();
    }


    public double Fy { get; }

    public double alpha { get; }

    public string EquationRtfString { get; } = @"α = 0.65 * sqrt(235/fy)";

    public string EquationNo { get; } = "Eq. 4.14";

    /// <summary>
    /// Fy is divided into 235e6, so it must be scaled like that constant: 235e6 gives 0.65, and
    /// 355e6 gives 0.65 * sqrt(0.662) ≈ 0.529. A non-positive or NaN Fy yields NaN.
    /// </summary>
    private double getEq4_14()
    {
        var alpha1 = double.NaN;
        if (Fy > 0 && !double.IsNaN(Fy))
        {
            alpha1 = 0.65 * Math.Sqrt(235e6 / Fy);
            return alpha1;
        }

        return alpha1;
    }
}
