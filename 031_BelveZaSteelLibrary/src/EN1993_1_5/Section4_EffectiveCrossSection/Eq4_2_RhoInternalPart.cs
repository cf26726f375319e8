/*
 * Computes the reduction factor ρ for an internal compression part from slenderness λp and stress
 * ratio ψ, once, in the constructor.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection
{
    public class Eq4_2_RhoInternalPart
    {
        /// <summary>
        /// Rejects a NaN or non-positive λp, and a ψ outside -3 to 1, the range that GetPsi
        /// produces.
        /// </summary>
        internal Eq4_2_RhoInternalPart(double lambdaP, double psi)
        {
            LambdaP = lambdaP;
            Psi = psi;

            if (double.IsNaN(LambdaP) || LambdaP <= 0)
                throw new ArgumentException($"LambdaP is out of range - LambdaP = {LambdaP}", nameof(LambdaP));

            if (double.IsNaN(Psi) || Psi < -3 || Psi > 1)
                throw new ArgumentException($"Psi is out of range - Psi = {Psi}", nameof(Psi));

            rho = Eq4_2();
        }

        /// <summary>
        /// [EN1993-1-5 Eq. 4.2]
        /// </summary>
        public string EquationRtfString { get; } = @"ρ = (λp - 0.055 * (3 + ψ)) / λp²";

        /// <summary>
        /// [EN1993-1-5 Eq. 4.2]
        /// </summary>
        public string EquationNo { get; } = @"Eq. 4.2";

        /// <summary>
        /// [EN1993-1-5 Eq. 5.2]
        /// </summary>
        public double LambdaP { get; }

        /// <summary>
        /// [EN1993-1-5 Table 4.1]
        /// </summary>
        public double Psi { get; }

        /// <summary>
        /// [EN1993-1-5 Eq. 4.2]
        /// </summary>
        public double rho { get; }

        /// <summary>
        /// Reduction factor ρ for internal compression parts [EN1993-1-5 Eq. 4.2]
        /// </summary>
        private double Eq4_2()
        {
            // λp = 0.673 is the limit: at or below it ρ is 1.
            if (LambdaP > 0.673)
            {
                // Example: λp = 1 and ψ = 1 give (1 - 0.055·4)/1 = 0.78; ψ = -1 gives 1 - 0.11 =
                // 0.89.
                var rhoTemp = (LambdaP - 0.055 * (3 + Psi)) / Math.Pow(LambdaP, 2);
                // The cap matters just above the limit. At λp = 0.673 with ψ = -3 the formula
                // gives about 1.49, so without the cap ρ would exceed full effectiveness.
                return Math.Min(rhoTemp, 1);
            }
            else if (LambdaP <= 0.673)
                return 1;

            throw new Exception("Rho could not be calculated");
        }
    }
}
