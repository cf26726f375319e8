using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    //alpha values are found in Table 8.2
    static class Table8_2_AlphaCoefficients
    {
        /// <summary>
        /// Table 8.2. Coefficient description α1
        /// straight reinforcement
        /// </summary>
        internal static double GetAlpha1()
        {
            return 1;
        }
        /// <summary>
        /// Table 8.2. Coefficient description α2
        /// Concrete cover
        /// </summary>
        internal static double GetAlpha2(double cd, double Ø)
        {
            // Example: cd 0.030, Ø 0.016 gives 1 − 0.15·0.875 ≈ 0.869. The result is clamped to
            // the range 0.7 to 1.0.
            double alpha = 1 - 0.15 * (cd - Ø) / Ø;
            double minAlpha = 0.70;
            double maxAlpha = 1.0;

            return Math.Max(Math.Min(alpha, maxAlpha), minAlpha);
        }

        /// <summary>
        /// Table 8.2. Coefficient description α3
        /// Confinement of the anchorage length by transverse reinforcement
        /// 
        /// More information in NS-EN 1992-1-1 Section 8.5 and Clause 8.2. (5). Figure 8.2
        /// </summary>
        internal static double GetAlpha3(LongitudinalReinforcement longitudinalReinforcement, double TransverseReinforcementArea, double K = 0)
        {
            double Ast = longitudinalReinforcement.Rebar.As;
            double Aw = GetMinimumTransverseReinforcement(longitudinalReinforcement);

            //Default value for Eq 8.4
            double alpha = 1.0;
            // With K = 0 there is no confinement credit, so alpha stays 1.0.
            if (K != 0)
                alpha = 1 - K * (TransverseReinforcementArea - Aw) / Ast;


            double minAlpha = 0.70;
            double maxAlpha = 1.0;

            return Math.Max(Math.Min(alpha, maxAlpha), minAlpha);
        }



        /// <summary>
        /// Table 8.2. Coefficient description α4
        /// Effect of one or more welded transverse bars along the design anchorage length lbd 
        /// 
        /// More information in NS-EN 1992-1-1 Section 8.5 and Clause 8.6. (2)
        /// </summary>
        internal static double GetAlpha4()
        {
            return 1;
        }
        /// <summary>
        /// Table 8.2. Coefficient description α5
        /// Effect of the pressure transverse to the plane of splitting along the design anchorage length lbd
        /// 
        /// More information in NS-EN 1992-1-1 Section 8.5 and Clause 8.8. (2)
        /// </summary>
        internal static double GetAlpha5(double reactionPressure = 0)
        {
            //Reaction pressure in compression at the end of the beam

            double alpha = 1 - 0.04 * Math.Min(7.5, reactionPressure);

            double minAlpha = 0.70;
            double maxAlpha = 1.0;

            return Math.Max(Math.Min(alpha, maxAlpha), minAlpha);
        }


        /// <summary>
        /// Minimum cross-sectional area of transverse reinforcement within lbd to resist the splitting forces at ultimate load
        /// </summary>
        internal static double GetMinimumTransverseReinforcement(LongitudinalReinforcement reinforcement)
        {
            // The minimum transverse area is taken as one quarter of the anchored bar's area.
            return 0.25 * reinforcement.Rebar.As;
        }
    }
}
