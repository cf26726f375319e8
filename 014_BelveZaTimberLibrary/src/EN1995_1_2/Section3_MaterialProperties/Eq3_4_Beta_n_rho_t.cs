/*
 * Computes Beta_n_rho_t = Beta_n · kp · kh once in the constructor, after checking that each input
 * is non-negative and not NaN. It stores the result alongside a LaTeX form of the equation. kp and
 * kh are plain numbers here, with no link to other calculators.
 */
using System;

namespace BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties
{
    /// <summary>
    /// EQ 3.4 - Theoretical charring rates
    /// </summary>
    public class Eq3_4_Beta_n_rho_t
    {
        public string Equation { get; } = "Eq. 3.4";
        public string EquationLatexString { get; } = "\\beta_{n,\\rho,t} = \\beta_n \\cdot k_p \\cdot k_h";

        public Eq3_4_Beta_n_rho_t(double beta_n, double kp, double kh)
        {
            Beta_n = beta_n;
            this.kp = kp;
            this.kh = kh;

            if (Beta_n < 0 || double.IsNaN(Beta_n))
                throw new Exception($"Beta_n is out of range - {Beta_n}");

            if (this.kp < 0 || double.IsNaN(this.kp))
                throw new Exception($"kp is out of range - {this.kp}");

            if (this.kh < 0 || double.IsNaN(this.kh))
                throw new Exception($"kn is out of range - {this.kh}");

            Calculate();
        }

        public double Beta_n { get; }
        public double kp { get; }
        public double kh { get; }
        public double Beta_n_rho_t { get; private set; }

        void Calculate()
        {
            // Example: Beta_n = 1e-5, kp = 1.2 and kh = 1.0 give 1.2e-5; any zero factor gives 0.
            Beta_n_rho_t = Beta_n * kp * kh;
        }
    }
}
