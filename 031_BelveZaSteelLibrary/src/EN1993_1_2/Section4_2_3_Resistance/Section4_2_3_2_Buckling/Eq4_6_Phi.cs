/*
 * Computes φ_θ = ½ · (1 + α · λ_θ + λ_θ²) once at construction from the imperfection factor and
 * the fire slenderness.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling
{
    public class Eq4_6_Phi
    {
        public string EquationRtfString { get; } = "φθ = 1/2 * (1 + α * λθ + λθ²))";
        public string EquationNo { get; } = "Eq. 4.6";

        public Eq4_6_Phi(double alpha, double LambdaTheta)
        {
            this.LambdaTheta = LambdaTheta;
            Alpha = alpha;

            PhiTheta = GetEq4_6();
        }

        #region properties

        public double Alpha { get; }

        public double LambdaTheta { get; }

        public double PhiTheta { get; }
        #endregion properties

        #region methods
        
        private double GetEq4_6()
        {
            // α must be strictly positive and λ_θ non-negative, otherwise the result is NaN. With
            // valid input, φ_θ − λ_θ = ½(1 − λ_θ)² + ½αλ_θ ≥ 0, so the square root in Eq4_6_Chi
            // stays real. Example: α 0.5 and λ_θ 1.0 give 0.5 · 2.5 = 1.25.
            if (Alpha > 0 && !double.IsNaN(Alpha) && LambdaTheta >= 0 && !double.IsNaN(LambdaTheta))
            {
                double PhiTheta = 0.5 * (1 + Alpha * LambdaTheta + Math.Pow(LambdaTheta, 2));
                return PhiTheta;
            }
            else
                return double.NaN;
        }
        #endregion methods
    }
}
