/*
 * Computes the non-dimensional slenderness λLT = √(Wy·fy / Mcr) once in the constructor. Wy, fy
 * and Mcr must be in consistent units.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT
{
    public class Eq6_56_LambdaLT
    {
        public string EquationRtfString { get; } = "λLT = √(Wy * Fy/ Mcr)";
        public string EquationLatexString { get; } = "\\overline{\\lambda}_{LT} = \\sqrt{\\frac{W_y \\cdot f_y}{M_{cr}}}";

        internal Eq6_56_LambdaLT(double Wy, double fy, double Mcr)
        {
            this.Wy = Wy;
            Fy = fy;
            this.Mcr = Mcr;
            LambdaLT = getLambdaLT();
        }

        public double Wy { get; }
        public double Fy { get; }
        public double Mcr { get; }
        public double LambdaLT { get; }

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + " = " + LambdaLT.ToString("N2");
        }

        private double getLambdaLT()
        {
            // Any NaN, zero or negative input gives NaN instead of a division by zero or the root
            // of a negative number.
            if (!double.IsNaN(Wy) && Wy > 0 && !double.IsNaN(Fy) && Fy > 0 && !double.IsNaN(Mcr) && Mcr > 0)
            {
                // Example: Wy = 1.0e6 mm³, fy = 355 N/mm² and Mcr = 500e6 Nmm give √0.71 ≈ 0.843.
                return Math.Sqrt(Wy * Fy / Mcr);
            }
            return double.NaN;
        }
    }
}
