/*
 * Computes the flexural buckling reduction factor χ = 1 / (Φ + √(Φ² − λ²)), capped at 1.0. It runs
 * once in the constructor, using the Φ from Eq6_49_Phi and the λ from the chosen slenderness
 * calculator. SetEquationLatexString can replace the LaTeX label, which the torsional check uses
 * to add T subscripts.
 */
using System;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves
{
    /* 
     * 6.3.1 Buckling Resistance
     * 
     * 6.3.1.2 Flexural Buckling
     */

    #region Eq6_49_Chi

    public class Eq6_49_Chi
    {
        #region Constructors

        internal Eq6_49_Chi(double phi, double lambda)
        {
            Phi = phi;
            Lambda = lambda;

            // Φ must be positive and λ non-negative; both checks run before χ is computed and
            // throw ArgumentException otherwise.
            if (Phi <= 0 || double.IsNaN(Phi))
                throw new ArgumentException($"Phi value out of range - {Phi}");

            if (Lambda < 0 || double.IsNaN(Lambda))
                throw new ArgumentException($"Lambda value out of range - {Lambda}");

            Chi = GetChiLT();
        }

        #endregion Constructors

        #region Properties

        public string EquationNo { get; } = "Eq. 6.49";

        public string EquationRtfString { get; } = @$"χ = 1 / (Φ + √(Φ² - λ²)) ≤ 1.0";

        public string EquationLatexString { get; private set; }
            = @$"\chi = \frac{{1}}{{\phi + \sqrt{{\phi^2 - {"\\overline{\\lambda}"}^2}}}}";

        public double Phi { get; }

        public double Lambda { get; }

        public double Chi { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Appends χ, formatted with two decimals, after the LaTeX label.
        /// </summary>
        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + Chi.ToString("N2");
        }

        internal void SetEquationLatexString(string equationLatexString)
        {
            EquationLatexString = equationLatexString;
        }

        /// <summary>
        /// Example: Φ = 1.136 and λ = 1.0 give √(1.2905 − 1) ≈ 0.539, so χ ≈ 1 / 1.675 ≈ 0.597. For
        /// Φ = 0.466 and λ = 0 the raw value is about 1.073, so Math.Min returns 1.
        /// </summary>
        private double GetChiLT()
        {
            double value1 = 1 / (Phi + Math.Sqrt((Math.Pow(Phi, 2)) - Math.Pow(Lambda, 2)));

            return Math.Min(value1, 1);
        }

        #endregion Methods
    }

    #endregion Eq6_49
}
