using System;

namespace BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection
{
    /// <summary>
    /// Reduction factor for an outstand compression part; it does not depend on ψ, unlike the
    /// internal case.
    /// </summary>
    public class Eq4_3_RhoOutstandPart
    {
        internal Eq4_3_RhoOutstandPart(double lambdaP)
        {
            LambdaP = lambdaP;

            if (double.IsNaN(LambdaP) || LambdaP <= 0)
                throw new ArgumentException($"LambdaP is out of range - LambdaP = {LambdaP}", nameof(LambdaP));

            rho = Eq4_3();
        }

        /// <summary>
        /// [EN1993-1-5 Eq. 4.3]
        /// </summary>
        public string EquationRtfString { get; } = @"ρ = (λp - 0.188) / λp²";

        /// <summary>
        /// [EN1993-1-5 Eq. 4.3]
        /// </summary>
        public string EquationNo { get; } = @"Eq. 4.3";

        /// <summary>
        /// [EN1993-1-5 Eq. 5.3]
        /// </summary>
        public double LambdaP { get; }

        /// <summary>
        /// [EN1993-1-5 Eq. 4.3]
        /// </summary>
        public double rho { get; }

        /// <summary>
        /// Reduction factor ρ for outstand compression parts [EN1993-1-5 Eq. 4.3]
        /// </summary>
        private double Eq4_3()
        {
            if (LambdaP > 0.748)
            {
                // Example: λp = 1.0 gives (1 - 0.188) / 1 = 0.812, below the 0.748 limit a result
                // of 1 applies instead.
                var rhoTemp = (LambdaP - 0.188) / Math.Pow(LambdaP, 2);
                return Math.Min(rhoTemp, 1);
            }
            else if (LambdaP <= 0.748)
                return 1;

            // Not reachable after the constructor check, since the branches cover every non-NaN
            // LambdaP.
            throw new Exception("Rho could not be calculated");
        }
    }
}
