/*
 * Computes the torsional slenderness for class 4 sections as √(Aeff·fy / Ncr), once in the
 * constructor, so the effective area replaces the gross area used by Eq6_52_Lambda. Section6_3_1_4
 * selects this class only when the classification is Class4 and passes its Lambda on to Φ and χ.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling
{
    /*
     * 6.3.1.4 Torsional and torsional-flexural buckling
     */
    
    #region Eq6_53_LambdaClass4

    public class Eq6_53_LambdaClass4 : IEq_Lambda
    {
        #region Constructors

        internal Eq6_53_LambdaClass4(double Aeff, double fy, double Ncr)
        {
            this.Aeff = Aeff;
            Fy = fy;
            this.Ncr = Ncr;

            // Aeff, fy and Ncr must all be positive; otherwise ArgumentException is thrown before
            // λ is computed.
            if (this.Aeff <= 0 || double.IsNaN(this.Aeff))
                throw new ArgumentException($"Aeff value out of range - {Aeff}");

            if (Fy <= 0 || double.IsNaN(Fy))
                throw new ArgumentException($"Fy value out of range - {Fy}");

            if (this.Ncr <= 0 || double.IsNaN(this.Ncr))
                throw new ArgumentException($"Ncr value out of range - {this.Ncr}");

            Lambda = GetLambda();
        }

        #endregion Constructors

        #region Properties

        public string EquationRtfString { get; } = @$"λ = √(Aeff * fy/ Ncr)";

        public string EquationLatexString { get; } = @$"\overline{{\lambda}}_{{T}} = \sqrt{{\frac{{A_{{eff}} \cdot f_y}}{{N_{{cr}}}}}}";

        public double Aeff { get; }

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
        /// Example: Aeff = 3000, fy = 355 and Ncr = 1 500 000 give √(1 065 000 / 1 500 000) = √0.71
        /// ≈ 0.843.
        /// </summary>
        private double GetLambda()
        {
            return Math.Sqrt(Aeff * Fy / Ncr);
        }

        #endregion Methods
    }

    #endregion Eq6_53_LambdaClass4
}
