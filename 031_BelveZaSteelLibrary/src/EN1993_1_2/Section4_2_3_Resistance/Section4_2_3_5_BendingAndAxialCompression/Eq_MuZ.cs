/*
 * Computes μ_z = (2 · β_M,z − 5) · λ_z,θ + 0.44 · β_M,z + 0.29 once in the constructor. λ_z,θ is
 * limited to 1.1 and the result is capped at 0.8.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
    internal class Eq_MuZ
    {
        #region constructors

        public Eq_MuZ(double LambdaZTheta, double betaMZ)
        {
            this.LambdaZTheta = LambdaZTheta;
            BetaMZ = betaMZ;

            // Only NaN is rejected, so a negative slenderness passes and is used as is.
            if (double.IsNaN(this.LambdaZTheta)) throw new System.ArgumentException($"LambdaZTheta value out of range - {this.LambdaZTheta}");
            if (double.IsNaN(BetaMZ)) throw new System.ArgumentException($"BetaMZ value out of range - {BetaMZ}");

            MuZ = Get_MuZ();
        }
        #endregion constructors

        #region propertie

        public double LambdaZTheta { get; }

        public double BetaMZ { get; }

        public double MuZ { get; }
        #endregion propertie

        #region methods

        private double Get_MuZ()
        {
            // Slenderness above 1.1 is clamped before use. For example, λ 1.5 and β 1.8 use 1.1
            // and give −1.54 + 0.792 + 0.29 = −0.458.
            double lambdaY = System.Math.Min(LambdaZTheta, 1.1);

            double muZ = (2 * BetaMZ - 5) * lambdaY + 0.44 * BetaMZ + 0.29;
            // Cap example: β_M,z 2.5 and λ 0.5 give 0 + 1.1 + 0.29 = 1.39, which is returned as
            // 0.8.
            muZ = System.Math.Min(muZ, 0.8);
            return muZ;
        }

        #endregion methods
    }
}
