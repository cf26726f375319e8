/*
 * Gives the heated cross-section area V used for section factors, depending on which faces the
 * fire reaches. Three- or four-sided exposure, and any exposure that is not top, bottom or both,
 * use the full area A. Top or bottom exposure instead takes the area of the exposed flange or
 * flanges, found by matching the section's concrete type. Sections with unequal flanges go to
 * overloads that read each flange separately, and types without flange handling fall back to A.
 */
using BelveZa.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature
{
    internal static class MiviZoISectionExtensions
    {
        /// <summary>
        /// Converts the settings object to a FireExposureType and delegates, so both entry points
        /// give the same answer.
        /// </summary>
        internal static double GetV(this ISection section, Models.Settings.FireExposure fireExposure)
        {
            FireExposureType fireExposureType = fireExposure.GetFireExposureType();

            return GetV(section, fireExposureType);
        }

        internal static double GetV(this ISection section, FireExposureType fireExposureType)
        {
            if (fireExposureType == FireExposureType.ThreeOrFourSided)
                return section.A;

            if (fireExposureType is FireExposureType.Bottom or FireExposureType.Top or FireExposureType.TopAndBottom)
                return GetVForTopBottomFire(section, fireExposureType);

            // Reached for any remaining exposure type, including Other.
            return section.A;
        }

        /// <summary>
        /// These symmetric sections have identical flanges, so one flange area is multiplied by 1
        /// or 2. For example, b 200 and tf 10 give 2000 for Top or Bottom and 4000 for
        /// TopAndBottom.
        /// </summary>
        private static double GetVForTopBottomFire(ISection section, FireExposureType fireExposureType)
        {
            double flanges = 1.0;
            if (fireExposureType == FireExposureType.TopAndBottom)
                flanges = 2.0;

            switch (section)
            {
                case ParallelFlangeISection sect:
                    return flanges * sect.b * sect.tf;
                case WeldedISection sect:
                    return flanges * sect.b * sect.tf;
                case TaperedFlangeISection sect:
                    return flanges * sect.b * sect.tf;
                case WeldedSinglySymmetricISection sect:
                    // Here sect has the static type WeldedSinglySymmetricISection, so overload
                    // resolution picks the more specific method below rather than calling this one
                    // again.
                    return GetVForTopBottomFire(sect, fireExposureType);
                case TaperedFlangeChannel sect:
                    return flanges * sect.b * sect.tf;

                case HotRolledParallelFlangeChannel sect:
                    return flanges * sect.b * sect.tf;
                case WeldedChannel sect:
                    return flanges * sect.b * sect.tf;

                case ColdFormedParallelFlangeChannel sect:
                    // This channel type exposes a single thickness t, used in place of a flange
                    // thickness.
                    return flanges * sect.b * sect.t;

                case HSQSection sect:
                    return GetVForTopBottomFire(sect, fireExposureType);
                case HSQHSection sect:
                    return GetVForTopBottomFire(sect, fireExposureType);
                // These types get the full area whatever the exposure.
                case WeldedRectangularHollowSection:
                case WeldedSquareHollowSection:
                case HotRolledRectangularHollowSection:
                case ColdFormedRectangularHollowSection:
                case HotRolledSquareHollowSection:
                case ColdFormedSquareHollowSection:
                case HotRolledCircularHollowSection:
                case HotRolledEqualLegAngle:
                case HotRolledAngle:
                case RoundBar:
                case FlatBar:
                case WeldedAngle:
                case ColdFormedAngle:
                case TaperedTSection:
                case WeldedTSection:
                    return section.A;
                default:
                    break;
            }

            // Any section type not listed above also gets the full area.
            return section.A;
        }

        /// <summary>
        /// Top and bottom flanges may differ, so each is computed from its own width and thickness,
        /// and both are added for exposure from both sides.
        /// </summary>
        private static double GetVForTopBottomFire(HSQSection section, FireExposureType fireExposureType)
        {
            switch (fireExposureType)
            {
                case FireExposureType.TopAndBottom:
                    return (section.BottomFlangeWidth * section.BottomFlangeThickness) + (section.TopFlangeWidth * section.TopFlangeThickness);
                case FireExposureType.Top:
                    return section.TopFlangeWidth * section.TopFlangeThickness;
                case FireExposureType.Bottom:
                    return section.BottomFlangeWidth * section.BottomFlangeThickness;
                // Other and three- or four-sided exposures fall through to the full area.
                case FireExposureType.Other:
                case FireExposureType.ThreeOrFourSided:
                default:
                    break;
            }

            return section.A;
        }

        /// <summary>
        /// Same rule as the overload above, applied to this section type.
        /// </summary>
        private static double GetVForTopBottomFire(HSQHSection section, FireExposureType fireExposureType)
        {
            switch (fireExposureType)
            {
                case FireExposureType.TopAndBottom:
                    return (section.BottomFlangeWidth * section.BottomFlangeThickness) + (section.TopFlangeWidth * section.TopFlangeThickness);
                case FireExposureType.Top:
                    return section.TopFlangeWidth * section.TopFlangeThickness;
                case FireExposureType.Bottom:
                    return section.BottomFlangeWidth * section.BottomFlangeThickness;
                case FireExposureType.Other:
                case FireExposureType.ThreeOrFourSided:
                default:
                    break;
            }

            return section.A;
        }

        /// <summary>
        /// Uses bt and tft for the top flange and bb and tfb for the bottom one, as the Top and
        /// Bottom cases show.
        /// </summary>
        private static double GetVForTopBottomFire(WeldedSinglySymmetricISection section, FireExposureType fireExposureType)
        {
            switch (fireExposureType)
            {
                case FireExposureType.TopAndBottom:
                    return (section.bb * section.tfb) + (section.bt * section.tft);
                case FireExposureType.Top:
                    return section.bt * section.tft;
                case FireExposureType.Bottom:
                    return section.bb * section.tfb;
                case FireExposureType.Other:
                case FireExposureType.ThreeOrFourSided:
                default:
                    break;
            }

            return section.A;
        }
    }
}
