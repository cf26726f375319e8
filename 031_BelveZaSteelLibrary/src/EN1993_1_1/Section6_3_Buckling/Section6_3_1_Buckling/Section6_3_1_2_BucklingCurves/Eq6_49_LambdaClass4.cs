/*
 * Computes the slenderness λ = √(Aeff·fy/Ncr) once, in the constructor, from three inputs that
 * must be positive, and exposes it with display strings. The constructor stores the inputs, checks
 * each one and then calls GetLambda, so Lambda never changes after construction.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Reflection.Metadata;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves
{
    public class Eq6_49_LambdaClass4 : IEq_Lambda
    {
        public string EquationRtfString { get; } = "λ = √(Aeff * fy/ Ncr)";
        public string EquationLatexString { get; } = @"\overline{\lambda} = \sqrt{\frac{A_{eff} \cdot f_y}{N_{cr}}}";
        public string EquationNo { get; } = "Eq. 6.51";

        internal Eq6_49_LambdaClass4(
            double Aeff,
            double fy,
            double Ncr)
        {
            this.Aeff = Aeff;
            this.Fy = fy;
            this.Ncr = Ncr;

            // Each check runs after the assignment and rejects zero, negative values and NaN;
            // positive infinity is not rejected. Rejecting Ncr ≤ 0 keeps the later division and
            // square root from giving an infinite or NaN result.
            if (this.Aeff <= 0 || Double.IsNaN(this.Aeff)) throw new ArgumentException($"Aeff value out of range - {Aeff}");
            if (this.Fy <= 0 || Double.IsNaN(this.Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (this.Ncr <= 0 || Double.IsNaN(this.Ncr)) throw new ArgumentException($"Ncr value out of range - {this.Ncr}");

            // This must follow the checks so that the square root always gets a positive quotient.
            this.Lambda = GetLambda();

        }
        public double Aeff { get; }
        public double Fy { get; }
        public double Ncr { get; }
        public double Lambda { get; }

        public string GetEquationLatexStringWithResults()
        {
            // The "N2" format rounds to two decimals and uses the current culture's separators.
            return EquationLatexString + " = " + Lambda.ToString("N2");
        }

        #region Private methods
        private double GetLambda()
        {
            // For example, Aeff = 0.01, Fy = 355e6 and Ncr = 5e6 give 3.55e6 / 5e6 = 0.71, and
            // √0.71 ≈ 0.84.
            var lambda = Math.Sqrt(Aeff * Fy / Ncr);
            return lambda;
        }
        #endregion

    }
}
