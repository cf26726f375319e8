using System;

namespace BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection
{
    /// <summary>
    /// Slenderness for plate elements
    /// </summary>
    public class Eq_LambdaP
    {
        /// <summary>
        /// Invalid or non-positive inputs do not throw here; LambdaP becomes NaN and the rho
        /// constructors reject it.
        /// </summary>
        public Eq_LambdaP(double b, double t, double epsilon, double kSigma)
        {
            this.b = b;
            this.t = t;
            this.epsilon = epsilon;
            this.kSigma = kSigma;
            LambdaP = getLambdaP();
        }

        /// <summary>
        /// [EN1993-1-5 Eq. 4.2] [EN1993-1-5 Eq. 4.3]
        /// </summary>
        public string EquationRtfString { get; } = @"λp = (b / t) / (28.4 * ε * sqrt(kσ))";

        public double b { get; }
        public double t { get; }
        public double epsilon { get; }
        public double kSigma { get; }

        /// <summary>
        /// Slenderness for plate elements [EN1993-1-5 Eq. 5.2] [EN1993-1-5 Eq. 5.3]
        /// </summary>
        public double LambdaP { get; }

        /// <summary>
        /// Gets the slenderness for plate elements [EN1993-1-5 Eq. 5.2] [EN1993-1-5 Eq. 5.3]
        /// </summary>
        private double getLambdaP()
        {
            if (b > 0 && !Double.IsNaN(b) && t > 0 && !Double.IsNaN(t) && epsilon > 0 && !Double.IsNaN(epsilon) &&
                kSigma > 0 && !Double.IsNaN(kSigma))
            {
                // Example: b/t = 40, ε = 1, kσ = 4 gives 40 / (28.4 * 2) ≈ 0.704.
                var lambdaP = ((b / t) / (28.4 * epsilon * Math.Sqrt(kSigma)));
                return lambdaP;
            }
            else return double.NaN;
        }
    }
}
