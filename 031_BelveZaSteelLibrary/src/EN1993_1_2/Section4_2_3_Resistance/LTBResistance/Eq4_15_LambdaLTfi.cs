/*
 * Scales the slenderness LambdaLT by the square root of ky_Theta / kE_Theta and stores the result
 * in LambdaLTfi during construction.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;

public class Eq4_15_LambdaLTfi
{
    public Eq4_15_LambdaLTfi(double LambdaLT, double ky_Theta, double kE_Theta)
    {
        this.LambdaLT = LambdaLT;
        this.ky_Theta = ky_Theta;
        this.kE_Theta = kE_Theta;

        LambdaLTfi = getEq4_15();
    }


    public double LambdaLT { get; }
    public double ky_Theta { get; }
    public double kE_Theta { get; }


    public double LambdaLTfi { get; }

    public string EquationRtfString { get; } = @"λLTfi = λLT * sqrt(kyθ / kEθ)";

    public string EquationNo { get; } = "Eq. 4.15";

    /// <summary>
    /// Both factors must be above zero because kE_Theta divides and a zero ky_Theta is rejected
    /// too. LambdaLT may be zero, which gives 0, and any failed check returns NaN. Example: 0.6 *
    /// sqrt(0.6 / 0.4) = 0.6 * 1.2247 ≈ 0.735.
    /// </summary>
    private double getEq4_15()
    {
        var alpha1 = double.NaN;
        if (LambdaLT >= 0 && !double.IsNaN(LambdaLT) && ky_Theta > 0 && !double.IsNaN(ky_Theta) && kE_Theta > 0 &&
            !double.IsNaN(kE_Theta))
        {
            alpha1 = LambdaLT * Math.Sqrt(ky_Theta / kE_Theta);
            return alpha1;
        }

        return alpha1;
    }
}
