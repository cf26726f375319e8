/*
 * Computes ΦLT for the rolled-or-welded method. The plateau λLT,0 and the factor β are passed in
 * instead of being fixed at 0.2 and 1. Any NaN input, a non-positive αLT, β or λLT,0, or a
 * negative λLT gives NaN.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT
{
    public class Eq6_57_PhiLT
    {
        public string EquationRtfString { get; } = "ΦLT = 0.5(1 + αLT(λLT - λLT0) + β * λLT²)";
        public string EquationLatexString { get; } = $"\\phi_{{LT}} = {0.5.ToString("N1")}\\cdot [1 + \\alpha_{{LT}} \\cdot (\\overline{{\\lambda}}_{{LT}} - \\overline{{\\lambda}}_{{LT,0}}) + \\beta \\cdot \\overline{{\\lambda}}_{{LT}}^2 ]";

        internal Eq6_57_PhiLT(double alphaLT, double lambdaLT, double beta, double lambdaLT0)
        {
            AlphaLT = alphaLT;
            LambdaLT = lambdaLT;
            Beta = beta;
            LambdaLT0 = lambdaLT0;
            PhiLT = getPhiLT();
        }

        public double AlphaLT { get; }
        public double LambdaLT { get; }
        public double Beta { get; }
        public double LambdaLT0 { get; }
        public double PhiLT { get; }

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + PhiLT.ToString("N2");
        }

        private double getPhiLT()
        {
            if (!double.IsNaN(AlphaLT) && AlphaLT > 0 && !double.IsNaN(LambdaLT) && LambdaLT >= 0 && !double.IsNaN(Beta) && Beta > 0 && !double.IsNaN(LambdaLT0) && LambdaLT0 > 0)
            {
                // Example: αLT = 0.34, λLT = 0.843, λLT,0 = 0.4 and β = 0.75 give 0.5·(1 + 0.151 +
                // 0.533) ≈ 0.842. At λLT = 0.2 the α term is negative: 0.5·(1 − 0.068 + 0.03) =
                // 0.481.
                return 0.5 * (1 + AlphaLT * (LambdaLT - LambdaLT0) + Beta * Math.Pow(LambdaLT, 2));
            }
            return double.NaN;
        }
    }
}
