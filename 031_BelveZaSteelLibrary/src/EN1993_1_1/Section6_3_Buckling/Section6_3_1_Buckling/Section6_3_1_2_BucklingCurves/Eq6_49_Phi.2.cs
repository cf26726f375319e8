/*
 * Computes Φ = 0.5·[1 + α·(λ − 0.2) + λ²] in the constructor from an imperfection factor α > 0 and
 * a slenderness λ ≥ 0. Phi is fixed once it is built. The LaTeX text is built with the constants
 * formatted as strings, and an internal setter can replace it; the setter changes only the text
 * that is shown, not Phi.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Reflection.Metadata;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves
{
    public class Eq6_49_Phi
    {
        public string EquationRtfString { get; } = "ΦLT = 0.5(1 + α(λ - 0.2) + λ²)";
        /// <summary>
        /// The constants go through ToString("N1"), so the decimal separator in the text follows
        /// the current culture.
        /// </summary>
        public string EquationLatexString { get; private set; } = @"\phi = " + 0.5.ToString("N1") + @"\cdot [1 + \alpha \cdot (\overline{\lambda} - " + 0.2.ToString("N1") + @") + \overline{\lambda}^2 ]";

        internal Eq6_49_Phi(
            double alpha,
            double lambda)
        {
            this.Alpha = alpha;
            this.Lambda = lambda;

            if (Alpha <= 0 || Double.IsNaN(Alpha)) throw new ArgumentException($"Alpha value out of range - {Alpha}");
            // λ = 0 is allowed here, whereas α must be strictly positive.
            if (Lambda < 0 || Double.IsNaN(Lambda)) throw new ArgumentException($"Lambda value out of range - {Lambda}");

            this.Phi = GetPhi();
        }
        public double Alpha { get; }
        public double Lambda { get; }
        public double Phi { get; }

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + Phi.ToString("N2");
        }

        /// <summary>
        /// Replaces only the display text; Phi, and the value appended by
        /// GetEquationLatexStringWithResults, stay as they are.
        /// </summary>
        internal void SetEquationLatexString(string equationLatexString)
        {
            EquationLatexString = equationLatexString;
        }

        #region Private methods
        private double GetPhi()
        {
            // With α = 0.34 and λ = 0.84: 0.34·0.64 = 0.2176, λ² = 0.7056, and 0.5·(1 + 0.2176 +
            // 0.7056) = 0.9616. When λ < 0.2 the α term is negative; at λ = 0, Φ = 0.5·(1 − 0.2α).
            var phi = 0.5 * (1 + Alpha * (Lambda - 0.2) + Math.Pow(Lambda, 2));
            return phi;
        }
        #endregion
    }
}
