/*
 * Computes the fire buckling reduction factor χ_fi = 1 / (φ_θ + √(φ_θ² − λ_θ²)) once in the
 * constructor from the given φ_θ and λ_θ. It can also append the result to its LaTeX string.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling
{
    public class Eq4_6_Chi
    {
        public string EquationRtfString { get; } = "χfi = 1 / (φθ + sqrt(φθ² - λθ²))";
        public string EquationLatexString { get; } = @"\chi_{fi} = \frac{1}{\phi_{\theta} + \sqrt{\phi_{\theta}^2 - \overline{\lambda_{\theta}}^2}}";
        public string EquationNo { get; } = "Eq. 4.6";

        public Eq4_6_Chi(double phi_Theta, double Lambda_Theta)
        {
            this.Lambda_Theta = Lambda_Theta;
            this.phi_Theta = phi_Theta;

            Chi_fi = GetEq4_6();
        }

        #region properties

        public double phi_Theta { get; }
 
        public double Lambda_Theta { get; }

        public double Chi_fi { get; }
        #endregion properties

        #region methods
        /// <summary>
        /// The "N2" format rounds the shown value to two decimals and uses the current culture's
        /// separators.
        /// </summary>
        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + Chi_fi.ToString("N2");
        }
        private double GetEq4_6()
        {
            // A non-positive φ_θ, a negative λ_θ or any NaN returns NaN. A φ_θ below λ_θ makes the
            // square root NaN as well. Example: φ_θ 1.0 and λ_θ 0.8 give 1 / (1 + 0.6) = 0.625.
            if (phi_Theta > 0 && !double.IsNaN(phi_Theta) && Lambda_Theta >= 0 && !double.IsNaN(Lambda_Theta))
            {
                double Chi_Fi = 1 / (phi_Theta + Math.Sqrt(Math.Pow(phi_Theta, 2) - Math.Pow(Lambda_Theta, 2)));
                return Chi_Fi;
            }
            else
                return double.NaN;
        }

        #endregion methods
    }
}
