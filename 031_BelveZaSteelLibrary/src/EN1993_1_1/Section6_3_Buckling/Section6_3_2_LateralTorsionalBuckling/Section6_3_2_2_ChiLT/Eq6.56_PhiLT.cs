/*
 * Computes the intermediate value ΦLT of Eq. 6.56 from the imperfection factor αLT and the
 * slenderness λLT, with the plateau fixed at 0.2. The result feeds Eq6_56_ChiLT.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT
{
    public class Eq6_56_PhiLT
    {
        public string EquationRtfString { get; } = "ΦLT = 0.5(1 + αLT(λLT - 0.2) + λLT²)";
        /// <summary>
        /// The constants 0.5 and 0.2 are formatted with "N1", which follows the current culture's
        /// decimal separator.
        /// </summary>
        public string EquationLatexString { get; } = $"\\phi_{{LT}} = {0.5.ToString("N1")}\\cdot [1 + \\alpha_{{LT}} \\cdot (\\overline{{\\lambda}}_{{LT}} - {0.2.ToString("N1")}) + \\overline{{\\lambda}}_{{LT}}^2 ]";

        internal Eq6_56_PhiLT(double alphaLT, double lambdaLT)
        {
            AlphaLT = alphaLT;
            LambdaLT = lambdaLT;
            PhiLT = getPhiLT();
        }

        public double AlphaLT { get; }
        public double LambdaLT { get; }
        public double PhiLT { get; }

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + PhiLT.ToString("N2");
        }

        private double getPhiLT()
        {
            if (!double.IsNaN(AlphaLT) && AlphaLT > 0 && !double.IsNaN(LambdaLT) && LambdaLT >= 0)
            {
                // Example: αLT = 0.34 and λLT = 0.843 give 0.5·(1 + 0.34·0.643 + 0.711) ≈ 0.965.
                // Below λLT = 0.2 the α term turns negative.
                return 0.5 * (1 + AlphaLT * (LambdaLT - 0.2) + Math.Pow(LambdaLT, 2));
            }
            return double.NaN;
        }
    }
}
