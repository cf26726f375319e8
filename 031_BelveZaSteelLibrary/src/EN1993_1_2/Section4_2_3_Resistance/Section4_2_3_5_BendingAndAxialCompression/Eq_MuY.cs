/*
 * Computes μ_y = (1.2 · β_M,y − 3) · λ_y,θ + 0.44 · β_M,y − 0.29, capped at 0.8, at construction.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
    internal class Eq_MuY
    {
        #region constructors

        public Eq_MuY(double LambdaYTheta, double betaMY)
        {
            this.LambdaYTheta = LambdaYTheta;
            BetaMY = betaMY;

            // NaN is the only rejected value. The slenderness is used as given, without the 1.1
            // limit that Eq_MuZ applies.
            if (double.IsNaN(this.LambdaYTheta)) throw new System.ArgumentException($"LambdaYTheta value out of range - {this.LambdaYTheta}");
            if (double.IsNaN(BetaMY)) throw new System.ArgumentException($"BetaMY value out of range - {BetaMY}");

            MuY = Get_MuY();
        }
        #endregion constructors

        #region propertie

        public double LambdaYTheta { get; }

        public double BetaMY { get; }

        public double MuY { get; }
        #endregion propertie

        #region methods

        private double Get_MuY()
        {
            // Example: β_M,y 1.8 and λ_y,θ 0.5 give −0.84 · 0.5 + 0.792 − 0.29 = 0.082. The result
            // may be negative; only values above 0.8 are cut.
            double muY = (1.2 * BetaMY - 3) * LambdaYTheta + 0.44 * BetaMY - 0.29;
            muY = System.Math.Min(muY, 0.8);
            return muY;
        }

        #endregion methods
    }
}
