/*
 * Computes the non-dimensional slenderness λ = √(A·fy / Ncr) from the gross area for cross-section
 * classes 1–3. It runs once in the constructor and exposes the inputs, the result and its formula
 * strings through IEq_Lambda. Section6_3_1 reads Lambda to feed Eq6_49_Phi and Eq6_49_Chi.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves
{
    /* 
     * 6.3.1 Buckling Resistance
     * 
     * 6.3.1.2 Flexural Buckling
    */

    #region Eq6_49_Lambda

    public class Eq6_49_Lambda : IEq_Lambda
    {
        #region Constructors

        internal Eq6_49_Lambda(double A, double fy, double Ncr)
        {
            this.A = A;
            Fy = fy;
            this.Ncr = Ncr;

            // A, fy and Ncr must all be positive, so the square root is always real and positive.
            if (this.A <= 0 || double.IsNaN(this.A))
                throw new ArgumentException($"A value out of range - {A}");

            if (Fy <= 0 || double.IsNaN(Fy))
                throw new ArgumentException($"Fy value out of range - {Fy}");

            if (this.Ncr <= 0 || double.IsNaN(this.Ncr))
                throw new ArgumentException($"Ncr value out of range - {this.Ncr}");

            Lambda = GetLambda();
        }

        #endregion Constructors

        #region Properties

        public string EquationRtfString { get; } = @$"λ = √(A * fy/ Ncr)";

        public string EquationLatexString { get; } = @$"\overline{{\lambda}} = \sqrt{{\frac{{A \cdot f_y}}{{N_{{cr}}}}}}";

        public string EquationNo { get; } = "Eq. 6.50";

        public double A { get; }

        public double Fy { get; }

        public double Ncr { get; }

        public double Lambda { get; }

        #endregion Properties

        #region Methods

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + Lambda.ToString("N2");
        }

        /// <summary>
        /// Example: A = 5380, fy = 355 and Ncr = 2 000 000 in consistent units give √(1 909 900 / 2
        /// 000 000) = √0.955 ≈ 0.977.
        /// </summary>
        private double GetLambda()
        {
            return Math.Sqrt(A * Fy / Ncr);
        }

        #endregion Methods
    }

    #endregion Eq6_49_Lambda
}
