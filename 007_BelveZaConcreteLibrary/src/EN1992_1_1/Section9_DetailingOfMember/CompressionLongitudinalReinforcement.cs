/*
 * Decides whether each longitudinal bar may be counted as carrying compression. A bar qualifies
 * only when a stirrup spacing is given, that spacing is at most 15 times the bar's diameter, and
 * the bar lies close enough to at least one corner-confined bar of the section. The public method
 * judges one bar and returns the answer. The internal method writes the answer onto every bar
 * whose method is Auto. Both fetch the confined reference bars first, and the shared private check
 * does the actual work.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Enums;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_DetailingOfMember
{
    public static class CompressionLongitudinalReinforcement
    {
        /// <summary>
        /// Gets the section's corner-confined bars and judges the single given bar against them.
        /// The bar does not have to be one of the section's own bars.
        /// </summary>
        public static bool IsCompressionAllowedInLongitudinalReinforcementAccEurocode(IConcreteSection concreteSection, double? spacingOfStirrups, LongitudinalReinforcement longitudinalReinforcement)
        {
            List<LongitudinalReinforcement> confinedLongitudinalReinforcement = GetConfinedLongitudinalReinforcement(concreteSection);

            return IsCompressionAllowedInLongitudinalReinforcementAccEurocode(confinedLongitudinalReinforcement,
                            spacingOfStirrups,
                            longitudinalReinforcement);
        }

        /// <summary>
        /// The confined list is fetched once and every bar is judged against that same reference
        /// set. Only bars set to Auto are overwritten; bars with any other method keep whatever
        /// UseInCompression they already had.
        /// </summary>
        internal static void SetCompressionAllowedInLongitudinalReinforcement(IConcreteSection concreteSection, double? spacingOfStirrups)
        {
            List<LongitudinalReinforcement> confinedLongitudinalReinforcement = GetConfinedLongitudinalReinforcement(concreteSection);

            foreach (LongitudinalReinforcement longitudinalReinforcement in concreteSection.LongitudinalReinforcements)
            {
                if (longitudinalReinforcement.ConfinedReinforcementForCompressionMethod == ConfinedReinforcementForCompressionMethod.Auto)
                {
                    bool useInCompression = IsCompressionAllowedInLongitudinalReinforcementAccEurocode(confinedLongitudinalReinforcement,
                    spacingOfStirrups,
                    longitudinalReinforcement);

                    longitudinalReinforcement.SetUseInCompression(useInCompression);
                }
            }
        }

        private static List<LongitudinalReinforcement> GetConfinedLongitudinalReinforcement(IConcreteSection concreteSection)
        {
            List<LongitudinalReinforcement> confinedLongitudinalReinforcement = new List<LongitudinalReinforcement>();

            // Any exception from the section leaves the list empty. With no reference bars the
            // 9.5.3 check returns false, so no bar is then allowed in compression.
            try
            {
                confinedLongitudinalReinforcement = concreteSection.GetCornerConfinedLongitudinalReinforcement();
            }
            catch
            {
            }

            return confinedLongitudinalReinforcement;
        }

        private static bool IsCompressionAllowedInLongitudinalReinforcementAccEurocode(List<LongitudinalReinforcement> confinedLongitudinalReinforcement, double? spacingOfStirrups, LongitudinalReinforcement longitudinalReinforcement)
        {
            // A null spacing gives false at once, and neither sub-check is evaluated.
            if (spacingOfStirrups.HasValue)
            {
                var acc9_2_1_2 = CompressionAllowedAccSection9_2_1_2(longitudinalReinforcement.Rebar.GetActualDiameter(), spacingOfStirrups.Value);
                var acc9_5_3 = CompressionAllowedAccSection9_5_3(confinedLongitudinalReinforcement, longitudinalReinforcement);

                if (acc9_2_1_2 == true && acc9_5_3 == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;
        }

        private static bool CompressionAllowedAccSection9_2_1_2(double rebarSize, double spacingOfStirrups)
        {
            // Example: a 0.016 diameter gives a limit of 15 × 0.016 = 0.24, so a spacing of 0.20
            // passes and 0.25 fails.
            if (spacingOfStirrups <= 15 * rebarSize)
                return true;
            else
                return false;
        }

        private static bool CompressionAllowedAccSection9_5_3(IEnumerable<LongitudinalReinforcement> confinedLongitudinalReinforcement, LongitudinalReinforcement longitudinalReinforcement)
        {
            // Returns true at the first reference bar that is close enough. A bar at the same
            // position as a confined bar has distance 0, so a confined bar always passes against
            // itself.
            foreach (LongitudinalReinforcement refLongitudinalReinforcement in confinedLongitudinalReinforcement)
            {
                double diff_z = longitudinalReinforcement.zPosition - refLongitudinalReinforcement.zPosition;
                double diff_y = longitudinalReinforcement.yPosition - refLongitudinalReinforcement.yPosition;

                double distance_sum = Math.Sqrt(Math.Pow(diff_z, 2) + Math.Pow(diff_y, 2));

                // The fixed 0.150 plus both bar radii. Example: radii of 0.008 each give 0.166, so
                // bars at (0, 0) and (0.10, 0.12) are √(0.01 + 0.0144) ≈ 0.156 apart and pass.
                double distance_hooks = 0.150 + refLongitudinalReinforcement.Rebar.GetActualRadius() + longitudinalReinforcement.Rebar.GetActualRadius();

                if (distance_sum <= distance_hooks)
                    return true;
            }

            return false;
        }
    }
}
