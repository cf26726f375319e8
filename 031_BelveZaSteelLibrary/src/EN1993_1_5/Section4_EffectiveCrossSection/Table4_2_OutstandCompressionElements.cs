/*
 * Outstand-part versions of the Table 4.1 helpers. kσ depends on ψ and on whether sigmaMid or
 * sigmaEnd is the more compressed stress, and widths come back as the a1 and a2 pair used by the
 * generator.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection
{
    public static class Table4_2_OutstandCompressionElements
    {
        /// <summary>
        /// Which end holds σ1 selects the formula set.
        /// </summary>
        public static double GetKSigma(double sigmaMid, double sigmaEnd)
        {
            var sigma1 = Table4_1_InternalCompressionElements.GetSigma1(sigmaMid, sigmaEnd);
            var psi = Table4_1_InternalCompressionElements.GetPsi(sigmaMid, sigmaEnd);


            // Equal stresses also pass this test, giving ψ = 1 and kσ = 0.57 - 0.21 + 0.07 = 0.43.
            if (sigma1 == sigmaEnd)
            {
                if (1 >= psi && psi >= -3)
                {
                    return 0.57 - 0.21 * psi + 0.07 * Math.Pow(psi, 2);
                }
            }
            else if (sigma1 == sigmaMid)
            {
                // Example: ψ = 1 gives 0.578/1.34 ≈ 0.431 and ψ = 0 gives 1.70. For ψ = -1 and
                // below, kσ is fixed at 23.8.
                if (1 >= psi && psi >= 0)
                {
                    return 0.578 / (psi + 0.34);
                }
                else if (0 >= psi && psi >= -1)
                {
                    return 1.70 - 5.0 * psi + 17.1 * Math.Pow(psi, 2);
                }
                else if (-1 >= psi && psi >= -3)
                {
                    return 23.8;
                }
            }

            return double.NaN;
        }

        public static (double a1, double a2) GetEffectiveWidths(double sigmaMid, double sigmaEnd, double c, double psi, double rho)
        {
            // The whole reduced width ρc goes to a1 and a2 is 0, whichever end is more compressed.
            if (1 >= psi && psi >= 0)
            {
                var be1 = rho * c;
                return (be1, 0);
            }
            else
            {
                if (psi < 0)
                {
                    // c/(1-ψ) is the compressed length reduced by ρ; the rest is tension. Example:
                    // c = 60, ψ = -0.5, ρ = 0.9 give 40, 20 and beff 36. With sigmaMid compressed
                    // the result is (36, 20).
                    var beLoc = c / (1 - psi);
                    var bnotefc = c - beLoc;
                    var beff = rho * beLoc;

                    if (sigmaMid < 0 && sigmaEnd > 0)
                    {
                        return (beff, bnotefc);
                    }
                    else if (sigmaMid > 0 && sigmaEnd < 0)
                    {
                        // With sigmaEnd compressed, the tension length and beff combine in a1:
                        // (56, 0) in the example above.
                        return (bnotefc + beff, 0);
                    }
                }
            }

            return (double.NaN, double.NaN);
        }
    }
}
