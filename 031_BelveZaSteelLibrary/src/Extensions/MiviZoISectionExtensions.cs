/*
 * Computes the fire-exposed area V of a steel cross-section from the kind of fire exposure. Three-
 * or four-sided exposure and any unlisted exposure give the full area A. Top, bottom and
 * top-and-bottom exposure go through a switch on the runtime section type. Sections with equal
 * flanges multiply one flange area by the number of exposed flanges. Singly symmetric and HSQ-type
 * sections use their own overloads, which read the top and bottom flange dimensions separately,
 * and every other section type falls back to A.
 */
using BelveZa.Library.Extensions;
using BelveZa.Library.Helpers;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Settings;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;

namespace BelveZa.Steel.Library.Extensions
{
    public static class MiviZoISectionExtensions
    {
        /// <summary>
        /// Reduces the exposure with GetFireExposureType and then follows the FireExposureType
        /// overload, so the same rules apply to both entry points.
        /// </summary>
        public static double GetV(this ISection section, FireExposure fireExposure)
        {
            FireExposureType fireExposureType = fireExposure.GetFireExposureType();
            return GetV(section, fireExposureType);
        }

        /// <summary>
        /// Fire-exposed area V of the cross-section. For three- or four-sided exposure
        /// and for other exposure types V equals the full area A. For top, bottom or
        /// top-and-bottom exposure V equals the area of the exposed flange(s) where the
        /// section type defines them, otherwise the full area A.
        /// </summary>
        public static double GetV(this ISection section, FireExposureType fireExposureType)
        {
            if (fireExposureType == FireExposureType.ThreeOrFourSided)
            {
                return section.A;
            }
            else if (fireExposureType == FireExposureType.Bottom || fireExposureType == FireExposureType.Top || fireExposureType == FireExposureType.TopAndBottom)
            {
                return GetVForTopBottomFire(section, fireExposureType);
            }
            else
            {
                // Any exposure type not handled above, such as Other, is treated like full
                // exposure and returns A.
                return section.A;
            }
        }

        /// <summary>
        /// Chooses V for Top, Bottom or TopAndBottom by pattern matching on the runtime section
        /// type. The first case that matches wins.
        /// </summary>
        private static double GetVForTopBottomFire(ISection section, FireExposureType fireExposureType)
        {
            // m counts the exposed flanges: 1 for Top or Bottom and 2 for TopAndBottom. For
            // example, b = 200 and tf = 10 give 2000 for Top and 4000 for TopAndBottom.
            double m = 1;
            if (fireExposureType == FireExposureType.TopAndBottom)
            {
                m = 2;
            }

            switch (section)
            {
                case ParallelFlangeISection i:
                {
                    return m * (i.b * i.tf);
                }
                case WeldedISection i:
                {
                    return m * (i.b * i.tf);
                }
                case TaperedFlangeISection i:
                {
                    return m * (i.b * i.tf);
                }
                case WeldedSinglySymmetricISection i:
                {
                    // The pattern variable i has the static type WeldedSinglySymmetricISection, so
                    // overload resolution calls the more specific overload further down, which
                    // handles unequal flanges. It does not re-enter this method.
                    return GetVForTopBottomFire(i, fireExposureType);
                }
                case TaperedFlangeChannel i:
                {
                    return m * (i.b * i.tf);
                }
                case HotRolledParallelFlangeChannel i:
                {
                    return m * (i.b * i.tf);
                }
                case WeldedChannel i:
                {
                    return m * (i.b * i.tf);
                }
                case ColdFormedParallelFlangeChannel i:
                {
                    // This channel type is matched with its thickness t instead of tf, so the
                    // flange area is b times t.
                    return m * (i.b * i.t);
                }
                case HSQSection i:
                {
                    return GetVForTopBottomFire(i, fireExposureType);
                }
                case HSQHSection i:
                {
                    return GetVForTopBottomFire(i, fireExposureType);
                }
                // Hollow sections, angles, bars and T-sections take no flange area here. Each case
                // breaks and drops through to the full area A at the end.
                case WeldedRectangularHollowSection i:
                {
                    break;
                }
                case WeldedSquareHollowSection i:
                {
                    break;
                }
                case HotRolledRectangularHollowSection i:
                {
                    break;
                }
                case ColdFormedRectangularHollowSection i:
                {
                    break;
                }
                case HotRolledSquareHollowSection i:
                {
                    break;
                }
                case ColdFormedSquareHollowSection i:
                {
                    break;
                }
                case HotRolledCircularHollowSection i:
                {
                    break;
                }
                case HotRolledEqualLegAngle i:
                {
                    break;
                }
                case HotRolledAngle i:
                {
                    break;
                }
                case RoundBar i:
                {
                    break;
                }
                case FlatBar i:
                {
                    break;
                }
                case WeldedAngle i:
                {
                    break;
                }
                case ColdFormedAngle i:
                {
                    break;
                }
                case TaperedTSection i:
                {
                    break;
                }
                case WeldedTSection i:
                {
                    break;
                }
                default:
                {
                    break;
                }
            }

            // Reached by every case that breaks and by unmatched types through default, so any
            // section without a flange rule counts as fully exposed.
            return section.A;
        }

        /// <summary>
        /// Top and Bottom take different flange products, so unequal flanges give different V.
        /// TopAndBottom returns the sum of both products.
        /// </summary>
        private static double GetVForTopBottomFire(HSQSection section, FireExposureType fireExposureType)
        {
            switch (fireExposureType)
            {
                case FireExposureType.TopAndBottom:
                {
                    return section.BottomFlangeWidth * section.BottomFlangeThickness + section.TopFlangeWidth * section.TopFlangeThickness;
                }
                case FireExposureType.Top:
                {
                    return section.TopFlangeWidth * section.TopFlangeThickness;
                }
                case FireExposureType.Bottom:
                {
                    return section.BottomFlangeWidth * section.BottomFlangeThickness;
                }
                // GetV only sends Top, Bottom and TopAndBottom here, but these values and any
                // others still return A.
                case FireExposureType.ThreeOrFourSided or FireExposureType.Other:
                {
                    break;
                }
                default:
                    break;
            }

            return section.A;
        }

        /// <summary>
        /// Applies the same rule as the HSQSection overload to this section's top and bottom flange
        /// properties.
        /// </summary>
        private static double GetVForTopBottomFire(HSQHSection section, FireExposureType fireExposureType)
        {
            switch (fireExposureType)
            {
                case FireExposureType.TopAndBottom:
                {
                    return section.BottomFlangeWidth * section.BottomFlangeThickness + section.TopFlangeWidth * section.TopFlangeThickness;
                }
                case FireExposureType.Top:
                {
                    return section.TopFlangeWidth * section.TopFlangeThickness;
                }
                case FireExposureType.Bottom:
                {
                    return section.BottomFlangeWidth * section.BottomFlangeThickness;
                }
                case FireExposureType.ThreeOrFourSided or FireExposureType.Other:
                {
                    break;
                }
                default:
                    break;
            }

            return section.A;
        }

        /// <summary>
        /// Top uses bt * tft and Bottom uses bb * tfb. For example, bt = 300, tft = 20, bb = 200
        /// and tfb = 15 give 6000 for Top, 3000 for Bottom and 9000 for TopAndBottom.
        /// </summary>
        private static double GetVForTopBottomFire(WeldedSinglySymmetricISection section, FireExposureType fireExposureType)
        {
            switch (fireExposureType)
            {
                case FireExposureType.TopAndBottom:
                {
                    return section.bb * section.tfb + section.bt * section.tft;
                }
                case FireExposureType.Top:
                {
                    return section.bt * section.tft;
                }
                case FireExposureType.Bottom:
                {
                    return section.bb * section.tfb;
                }
                case FireExposureType.ThreeOrFourSided or FireExposureType.Other:
                {
                    break;
                }
                default:
                break;
            }

            return section.A;
        }
    }
}
