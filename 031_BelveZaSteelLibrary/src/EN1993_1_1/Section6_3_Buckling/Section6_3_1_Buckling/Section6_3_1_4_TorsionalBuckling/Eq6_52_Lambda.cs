/*
 * Computes the torsional slenderness λT = √(A·fy / Ncr) for cross-section classes 1–3, using the
 * gross area and the governing torsional critical force chosen by Section6_3_1_4. It runs once in
 * the constructor. Its arithmetic matches Eq6_49_Lambda; only the formula labels carry the T
 * subscript, and it sets no EquationNo.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling
{
    /*
     * 6.3.1.4 Torsional and torsional-flexural buckling
     */
    
    #region Eq6_52_Lambda

    public class Eq6_52_Lambda : IEq_Lambda
    {
        #region Constructors

        internal Eq6_52_Lambda(double A, double fy, double Ncr)
        {
            this.A = A;
            Fy = fy;
            this.Ncr = Ncr;

            // All three inputs must be positive, which keeps the square root real; otherwise
            // ArgumentException is thrown.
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

        public string EquationRtfString { get; } = @$"λT = √(A * fy/ Ncr)";

        public string EquationLatexString { get; } = @$"\overline{{\lambda}}_{{T}} = \sqrt{{\frac{{A \cdot f_y}}{{N_{{cr}}}}}}";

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
        /// Example: A = 4000, fy = 275 and Ncr = 1 100 000 give √(1 100 000 / 1 100 000) = 1.0.
        /// </summary>
        private double GetLambda()
        {
            return Math.Sqrt(A * Fy / Ncr);
        }

        #endregion Methods
    }

    #endregion Eq6_52_Lambda
}
