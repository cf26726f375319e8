/*
 * Static helpers for internal compression parts with compression negative. They turn the two end
 * stresses into ψ, kσ and the split of effective width between the ends. GetSigma1 picks the more
 * compressed end and GetSigma2 the other; GetPsi divides them; GetKSigma and GetEffectiveWidths
 * branch on ψ.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection
{
    public static class Table4_1_InternalCompressionElements
    {
        /// <summary>
        /// The three ranges agree at ψ = 0 (7.81) and nearly at ψ = -1 (23.88 against 23.92).
        /// Example: ψ = 1 gives 8.2/2.05 = 4.0.
        /// </summary>
        public static double GetKSigma(double sigmaStart, double sigmaEnd)
        {
            var psi = GetPsi(sigmaStart, sigmaEnd);

            if (1 >= psi && psi >= 0)
            {
                return 8.2 / (1.05 + psi);
            }
            else if (0 >= psi && psi >= -1)
            {
                return 7.81 - 6.29 * psi + 9.78 * Math.Pow(psi, 2);
            }
            else if (-1 >= psi && psi >= -3)
            {
                return 5.98 * Math.Pow((1 - psi), 2);
            }

            return double.NaN;
        }

        /// <summary>
        /// Example: start -100 and end 50 give ψ = -0.5; start -40 and end -100 give 0.4. Because
        /// σ1 is the most negative stress, ψ never exceeds 1. The floor keeps ψ at or above -3:
        /// -100 and 500 give -5, raised to -3.
        /// </summary>
        public static double GetPsi(double sigmaStart, double sigmaEnd)
        {
            var sigma1 = GetSigma1(sigmaStart, sigmaEnd);
            var sigma2 = GetSigma2(sigmaStart, sigmaEnd);

            var tempPsi = sigma2 / sigma1;
            var psi = -3.0;

            return Math.Max(tempPsi, psi);
        }

        /// <summary>
        /// Returns a1 for the start end and a2 for the end end.
        /// </summary>
        public static (double a1, double a2) GetEffectiveWidths(double sigmaStart, double sigmaEnd, double b, double psi, double rho)
        {
            if (1 >= psi && psi >= 0)
            {
                var bcT = rho * b;
                // The reduced width ρb is split with 2/(5-ψ) of it at the more compressed end.
                // Example: ψ = 0, ρ = 0.8, b = 100 give bcT = 80, be2 = 32, be1 = 48.
                var be2 = 2 / (5 - psi) * bcT;
                var be1 = bcT - be2;

                // sigmaStart ≤ sigmaEnd means the start is the more compressed end, so it takes
                // be2.
                if (sigmaStart <= sigmaEnd)
                {
                    return (be2, be1);
                }
                else
                {
                    return (be1, be2);
                }
            }
            else
            {
                if (psi < 0)
                {
                    // For ψ < 0 only the compressed length b/(1-ψ) is reduced. It is split
                    // 0.4/0.6, and the 0.6 share is returned together with the full tension length
                    // b2. Example: b = 100, ψ = -1, ρ = 0.8 give bp = 50, b2 = 50, be10 = 16, be20
                    // = 24, so (16, 74) with the start compressed.
                    var bp = b / (1 - psi);
                    var b2 = b - bp;
                    var bpT = rho * bp;
                    var be10 = 0.4 * bpT;
                    var be20 = 0.6 * bpT;

                    if (sigmaStart < 0 && sigmaEnd > 0)
                    {
                        return (be10, be20 + b2);
                    }
                    else if (sigmaStart > 0 && sigmaEnd < 0)
                    {
                        return (be20 + b2, be10);
                    }
                }
            }

            // Reached when ψ falls in no handled range or the stress signs match neither case.
            return (double.NaN, double.NaN);
        }

        /// <summary>
        /// Ties return sigmaStart. Throws when neither end is below zero, so every ψ and kσ helper
        /// here needs a compressed end.
        /// </summary>
        public static double GetSigma1(double sigmaStart, double sigmaEnd)
        {
            if (sigmaStart < 0 && sigmaStart <= sigmaEnd)
            {
                return sigmaStart;
            }
            else if (sigmaEnd < 0 && sigmaEnd <= sigmaStart)
            {
                return sigmaEnd;
            }
            else
            {
                throw new System.Exception("There is no compression in the part");
            }
        }

        public static double GetSigma2(double sigmaStart, double sigmaEnd)
        {
            var sigma1 = GetSigma1(sigmaStart, sigmaEnd);

            // When both ends are equal, sigmaEnd is returned with the same value, giving ψ = 1.
            if (sigmaStart != sigma1)
            {
                return sigmaStart;
            }
            else
            {
                return sigmaEnd;
            }
        }
    }
}
