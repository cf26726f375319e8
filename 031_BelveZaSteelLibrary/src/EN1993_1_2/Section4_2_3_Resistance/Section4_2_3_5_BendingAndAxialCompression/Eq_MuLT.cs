/*
 * Computes μ_LT = 0.15 · λ_z,θ · β_M,LT − 0.15, capped at 0.9, once in the constructor.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
    internal class Eq_MuLT
    {
        #region constructors

        public Eq_MuLT(double LambdaZTheta, double betaMLT)
        {
            this.LambdaZTheta = LambdaZTheta;
            BetaMLT = betaMLT;

            // Only NaN is rejected, so negative or infinite inputs pass through to the formula.
            if (double.IsNaN(this.LambdaZTheta)) throw new System.ArgumentException($"LambdaZTheta value out of range - {this.LambdaZTheta}");
            if (double.IsNaN(BetaMLT)) throw new System.ArgumentException($"BetaMLT value out of range - {BetaMLT}");

            MuLT = Get_MuLT();
        }
        #endregion constructors

        #region propertie

        public double LambdaZTheta { get; }

        public double BetaMLT { get; }

        public double MuLT { get; }
        #endregion propertie

        #region methods

        private double Get_MuLT()
        {
            // Only an upper cap applies. Example: λ_z,θ 1.2 and β_M,LT 1.8 give 0.324 − 0.15 =
            // 0.174. λ_z,θ 5 and β_M,LT 2 give 1.35, which is cut to 0.9.
            double MuLT = 0.15 * LambdaZTheta * BetaMLT - 0.15;
            MuLT = System.Math.Min(MuLT, 0.9);
            return MuLT;
        }

        #endregion methods
    }
}
