/*
 * Computes the general-case reduction factor χLT from ΦLT and λLT, capped at 1.0, and returns NaN
 * when either input is NaN, ΦLT is not positive or λLT is negative.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT
{
    public class Eq6_56_ChiLT : IEq_ChiLT
        , ISection_ChiLT
    {
        public string EquationNo { get; } = "Eq. 6.56";
        public string EquationRtfString { get; } = "χLT = 1 / (ΦLT + √(ΦLT² - λLT²)) ≤ 1.0";
        public string EquationLatexString { get; } = "\\chi_{LT} = \\frac{1}{\\phi_{LT} + \\sqrt{\\phi_{LT}^2 - \\overline{\\lambda}_{LT}^2}}";

        internal Eq6_56_ChiLT(double phiLT, double lambdaLT)
        {
            PhiLT = phiLT;
            LambdaLT = lambdaLT;
            ChiLT = getChiLT();
        }

        public double PhiLT { get; }
        public double LambdaLT { get; }
        public double ChiLT { get; }

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + ChiLT.ToString("N2");
        }

        private double getChiLT()
        {
            if (!double.IsNaN(PhiLT) && PhiLT > 0 && !double.IsNaN(LambdaLT) && LambdaLT >= 0)
            {
                // Example: ΦLT = 1.0 and λLT = 0.8 give √(1 − 0.64) = 0.6 and χLT = 1 / 1.6 =
                // 0.625. If ΦLT² < λLT², Math.Sqrt yields NaN, and Math.Min passes that NaN on.
                var result = 1 / (PhiLT + Math.Sqrt(Math.Pow(PhiLT, 2) - Math.Pow(LambdaLT, 2)));
                // At λLT = 0 with αLT = 0.34, ΦLT = 0.466 and the raw value is 1 / 0.932 ≈ 1.073,
                // which this cap cuts to 1.
                return Math.Min(result, 1);
            }
            return double.NaN;
        }
    }
}
