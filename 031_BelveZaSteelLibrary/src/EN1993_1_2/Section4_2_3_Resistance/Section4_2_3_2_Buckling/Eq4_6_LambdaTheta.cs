/*
 * Computes the fire-situation slenderness λ_θ = λ · √(k_y,θ / k_E,θ) once at construction. It
 * implements IEq4_6_LambdaTheta, as does the Class 4 variant, which uses k_p0.2,θ instead.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling
{
    public class Eq4_6_LambdaTheta : IEq4_6_LambdaTheta
    {
        public string EquationRtfString { get; } = "λθ = λ * sqrt(kyθ / kEθ)";
        public string EquationNo { get; } = "Eq. 4.6";

        public Eq4_6_LambdaTheta(double Lambda, double ky_Theta, double kE_Theta)
        {
            this.Lambda = Lambda;
            this.ky_Theta = ky_Theta;
            this.kE_Theta = kE_Theta;

            LambdaTheta = GetEq4_6();
        }

        #region properties

        public double Lambda { get; }
        public double ky_Theta { get; }
        
        public double kE_Theta { get; }
        public double LambdaTheta { get; }
        #endregion properties

        #region methods
        private double GetEq4_6()
        {
            // λ may be zero, but both reduction factors must be strictly positive so the ratio is
            // finite. Any failed check returns NaN rather than throwing. Example: λ 0.5, k_y,θ 0.8
            // and k_E,θ 0.2 give 0.5 · √4 = 1.0.
            if (Lambda >= 0 && !double.IsNaN(Lambda) && ky_Theta > 0 && !double.IsNaN(ky_Theta) && kE_Theta > 0 && !double.IsNaN(kE_Theta))
            {
                double LambdaTheta = Lambda * Math.Sqrt(ky_Theta / kE_Theta);
                return LambdaTheta;
            }
            else
                return double.NaN;
        }

        #endregion methods
    }
}
