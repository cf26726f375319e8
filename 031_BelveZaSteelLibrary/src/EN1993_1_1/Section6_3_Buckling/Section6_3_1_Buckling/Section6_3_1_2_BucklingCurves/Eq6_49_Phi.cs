/*
 * Computes the buckling curve value Φ = 0.5·[1 + α(λ − 0.2) + λ²] once in the constructor, where α
 * is the imperfection factor of the selected buckling curve and λ is the slenderness. The result
 * feeds Eq6_49_Chi, and SetEquationLatexString can swap the LaTeX label.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves
{
    /* 
     * 6.3.1 Buckling Resistance
     * 
     * 6.3.1.2 Flexural Buckling
    */

    #region 6.3.1.2 Eq6_49_Phi

    public class Eq6_49_Phi
    {
        #region Constructors

        internal Eq6_49_Phi(double alpha, double lambda)
        {
            Alpha = alpha;
            Lambda = lambda;

            // α must be positive; λ may be zero but not negative.
            if (Alpha <= 0 || double.IsNaN(Alpha))
                throw new ArgumentException($"Alpha value out of range - {Alpha}");

            if (Lambda < 0 || double.IsNaN(Lambda))
                throw new ArgumentException($"Lambda value out of range - {Lambda}");

            Phi = GetPhiLT();
        }

        #endregion Constructors

        #region Properties

        public string EquationNo { get; } = "Eq. 6.49";

        public string EquationRtfString { get; } = @$"Φ = 0.5 * [1 + α(λ - 0.2) + λ²]";

        /// <summary>
        /// The numbers 0.5 and 0.2 are formatted with the current culture's "N1" format, so their
        /// decimal separator follows that culture.
        /// </summary>
        public string EquationLatexString { get; private set; } = @$"\phi = {0.5.ToString("N1")}\cdot [1 + \alpha \cdot ({"\\overline{\\lambda}"} - {0.2.ToString("N1")}) + {"\\overline{\\lambda}"}^2 ]";

        public double Alpha { get; }

        public double Lambda { get; }

        public double Phi { get; }


        #endregion Properties

        #region Methods

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + Phi.ToString("N2");
        }

        internal void SetEquationLatexString(string equationLatexString)
        {
            EquationLatexString = equationLatexString;
        }

        /// <summary>
        /// Example: α = 0.34 and λ = 1.0 give 0.5·(1 + 0.34·0.8 + 1) = 1.136. At λ = 0.2 the α term
        /// vanishes, so Φ = 0.52 for any α.
        /// </summary>
        private double GetPhiLT()
        {
            return 0.5 * (1 + Alpha * (Lambda - 0.2) + Math.Pow(Lambda, 2));
        }

        #endregion Methods
    }

    #endregion 6.3.1.2 Eq6_49_Phi
}
