/*
 * Computes χLT for rolled or welded sections from ΦLT, λLT and β. The result is capped at both 1.0
 * and 1/λLT². Any NaN input, a non-positive ΦLT or β, or a negative λLT yields NaN. Example with
 * αLT = 0.34, λLT = 0.843, β = 0.75: ΦLT ≈ 0.842, √(0.709 − 0.533) ≈ 0.419, χLT ≈ 1/1.261 ≈ 0.793,
 * below both caps.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT
{
    public class Eq6_57_ChiLT : IEq_ChiLT
        , ISection_ChiLT
    {
        public string EquationNo { get; } = "Eq. 6.57";
        public string EquationRtfString { get; } = "χLT = 1 / (ΦLT + √(ΦLT² - λLT²)) ≤ 1.0 & 1 / λLT²";
        public string EquationLatexString { get; } = "\\chi_{LT} = \\frac{1}{\\phi_{LT} + \\sqrt{\\phi_{LT}^2 - \\beta \\cdot \\overline{\\lambda}_{LT}^2}}";

        internal Eq6_57_ChiLT(double phiLT, double lambdaLT, double beta)
        {
            PhiLT = phiLT;
            LambdaLT = lambdaLT;
            Beta = beta;
            ChiLT = getChiLT();
        }

        public double PhiLT { get; }
        public double LambdaLT { get; }
        public double Beta { get; }
        public double ChiLT { get; }

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + ChiLT.ToString("N2");
        }

        private double getChiLT()
        {
            if (!double.IsNaN(PhiLT) && PhiLT > 0 && !double.IsNaN(LambdaLT) && LambdaLT >= 0 && !double.IsNaN(Beta) && Beta > 0)
            {
                // Scaling λLT² by β keeps the root real for more inputs than Eq. 6.56. If the
                // radicand is still negative, Math.Sqrt gives NaN and both Math.Min calls pass it
                // through.
                var result = 1 / (PhiLT + Math.Sqrt(Math.Pow(PhiLT, 2) - Beta * Math.Pow(LambdaLT, 2)));
                // At λLT = 0 the later 1/λLT² term is infinity, so only this cap can bind. At λLT
                // = 2 with αLT = 0.34, the raw value 0.267 is cut to 0.25 by the next cap.
                result = Math.Min(result, 1);
                // To prevent very low values of χLT calculated at high values of λLT, the limitation is given as 1 / λLT² in Eq. 6.57.
                result = Math.Min(result, 1 / Math.Pow(LambdaLT, 2));
                return result;
            }
            return double.NaN;
        }
    }
}
