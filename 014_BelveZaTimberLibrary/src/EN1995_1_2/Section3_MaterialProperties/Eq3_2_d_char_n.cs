/*
 * Computes d_char_n = Beta_n · t once in the constructor, after rejecting negative or NaN inputs,
 * and exposes the inputs, the result and a LaTeX form. Zero inputs are accepted and give 0; for
 * example, Beta_n = 0.0008 and t = 30 give 0.024.
 */
using System;

namespace BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties
{
    /// <summary>
    /// Initial zero strength layer for unprotected surface
    /// </summary>
    public class Eq3_2_d_char_n
    {
        public string Equation { get; } = "Eq. 3.2";
        public string EquationLatexString { get; } = "d_{char,n} = \\beta_n \\cdot t";

        public Eq3_2_d_char_n(double beta_n, double t)
        {
            Beta_n = beta_n;
            this.t = t;

            if (Beta_n < 0 || double.IsNaN(Beta_n))
                throw new Exception($"Beta_n is out of range - {Beta_n}");

            if (this.t < 0 || double.IsNaN(this.t))
                throw new Exception($"t is out of range - {this.t}");

            Calculate();
        }

        public double Beta_n { get; }
        public double t { get; }
        public double d_char_n { get; private set; }

        void Calculate()
        {
            d_char_n = Beta_n * t;
        }
    }
}
