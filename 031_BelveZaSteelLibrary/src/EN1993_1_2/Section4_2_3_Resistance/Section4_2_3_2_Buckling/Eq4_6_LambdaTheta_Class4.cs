/*
 * Computes λ_θ = λ · √(k_p0.2,θ / k_E,θ), the Class 4 counterpart of Eq4_6_LambdaTheta, once in
 * the constructor. The result is exposed through the shared IEq4_6_LambdaTheta interface.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling
{
    /// <summary>
    /// Eq. 4.6
    /// </summary>
    public class Eq4_6_LambdaTheta_Class4 : IEq4_6_LambdaTheta
    {
        public string EquationRtfString { get; } = "λθ = λ * sqrt(kp0,2θ / kEθ)";
        public string EquationNo { get; } = "Eq. 4.6";

        public Eq4_6_LambdaTheta_Class4(double Lambda, double kp02_Theta, double kE_Theta)
        {
            this.Lambda = Lambda;
            this.kp02_Theta = kp02_Theta;
            this.kE_Theta = kE_Theta;

            LambdaTheta = GetEq4_6();
        }

        #region properties

        public double Lambda { get; }
        public double kp02_Theta { get; }

        public double kE_Theta { get; }
        public double LambdaTheta { get; }
        #endregion properties

        #region methods
        private double GetEq4_6()
        {
            // This requires λ ≥ 0 and a strictly positive k_p0.2,θ and k_E,θ; otherwise the result
            // is NaN. Eq4_6_Phi then also returns NaN, because its own check rejects that value.
            // Example: λ 0.8, k_p0.2,θ 0.45 and k_E,θ 0.05 give 0.8 · √9 = 2.4.
            if (Lambda >= 0 && !double.IsNaN(Lambda) && kp02_Theta > 0 && !double.IsNaN(kp02_Theta) && kE_Theta > 0 && !double.IsNaN(kE_Theta))
            {
                double LambdaTheta = Lambda * Math.Sqrt(kp02_Theta / kE_Theta);
                return LambdaTheta;
            }
            else
                return double.NaN;
        }

        #endregion methods
    }
}
