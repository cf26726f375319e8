/*
 * Derives a governing element thickness from a cross-section and asks a SteelMaterial for fy or
 * epsilon at that thickness. GetThicknesses maps a section, by its runtime type, to a list of its
 * element thicknesses through one private overload per type. GetFy and GetEpsilon then pass the
 * largest entry of that list to the material. The result is NaN when no thickness is given, and a
 * null section yields positive infinity as its only thickness.
 */
using BelveZa.Steel.Material.Library.Models;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.Helpers
{
    public static class SteelMaterialHelpers
    {
        /// <summary>
        /// Uses the thickest element. For example, thicknesses 20 and 12 pass 20 to Material.GetFy.
        /// A null or empty list returns NaN without touching Material.
        /// </summary>
        public static double GetFy(List<double> nominalThicknesses, SteelMaterial Material)
        {
            if (nominalThicknesses != null && nominalThicknesses.Count > 0)
            {
                var t = nominalThicknesses.Max();
                return Material.GetFy(t);
            }
            return double.NaN;
        }
        /// <summary>
        /// Same selection as GetFy, but returns the material's epsilon for the thickest element.
        /// Null or empty input gives NaN.
        /// </summary>
        public static double GetEpsilon(List<double> nominalThicknesses, SteelMaterial Material)
        {
            if (nominalThicknesses != null && nominalThicknesses.Count > 0)
            {
                var t = nominalThicknesses.Max();
                return Material.GetEpsilon(t);
            }
            return double.NaN;
        }
        /// <summary>
        /// Each case binds the section to its concrete type, so overload resolution picks the
        /// matching private overload instead of recursing into this method. A type not listed here
        /// reaches the default case and throws, so every new section type needs both a case and an
        /// overload.
        /// </summary>
        public static List<double> GetThicknesses(ISection Section)
        {
            switch (Section)
            {
                case ColdFormedParallelFlangeChannel section:
                    return GetThicknesses(section);
                case ColdFormedRectangularHollowSection section:
                    return GetThicknesses(section);
                case ColdFormedSquareHollowSection section:
                    return GetThicknesses(section);
                case FlatBar section:
                    return GetThicknesses(section);
                case HotRolledCircularHollowSection section:
                    return GetThicknesses(section);
                case HotRolledEqualLegAngle section:
                    return GetThicknesses(section);
                case HotRolledParallelFlangeChannel section:
                    return GetThicknesses(section);
                case HotRolledRectangularHollowSection section:
                    return GetThicknesses(section);
                case HotRolledSquareHollowSection section:
                    return GetThicknesses(section);
                case ParallelFlangeISection section:
                    return GetThicknesses(section);
                case RoundBar section:
                    return GetThicknesses(section);
                case TaperedFlangeChannel section:
                    return GetThicknesses(section);
                case TaperedFlangeISection section:
                    return GetThicknesses(section);
                case WeldedChannel section:
                    return GetThicknesses(section);
                case WeldedISection section:
                    return GetThicknesses(section);
                case WeldedSinglySymmetricISection section:
                    return GetThicknesses(section);
                case WeldedRectangularHollowSection section:
                    return GetThicknesses(section);
                case WeldedSquareHollowSection section:
                    return GetThicknesses(section);
                case HSQSection section:
                    return GetThicknesses(section);
                case HSQHSection section:
                    return GetThicknesses(section);
                case HotRolledAngle section:
                    return GetThicknesses(section);
                case WeldedAngle section:
                    return GetThicknesses(section);
                case ColdFormedAngle section:
                    return GetThicknesses(section);
                case TaperedTSection section:
                    return GetThicknesses(section);
                case WeldedTSection section:
                    return GetThicknesses(section);
                // Double sections report the thicknesses of their BaseSection, so a pair governs
                // by one member's thicknesses. Nothing is added for the pair itself.
                case DoubleWeldedChannel section:
                    return GetThicknesses(section.BaseSection);
                case DoubleHotRolledParallelFlangeChannel section:
                    return GetThicknesses(section.BaseSection);
                case DoubleTaperedFlangeChannel section:
                    return GetThicknesses(section.BaseSection);
                case DoubleWeldedAngle section:
                    return GetThicknesses(section.BaseSection);
                case DoubleHotRolledAngle section:
                    return GetThicknesses(section.BaseSection);
                // A null section gives positive infinity rather than an empty list. GetFy and
                // GetEpsilon then still call the material, with t set to infinity, instead of
                // returning NaN.
                case null:
                    return new List<double> { double.PositiveInfinity };
                // The message includes the runtime type name to show which case is missing.
                default:
                    throw new Exception("Unknown section type - " + Section.GetType().ToString() + "\");");
            }
        }
        private static List<double> GetThicknesses(WeldedSquareHollowSection weldedSquareHollowSection)
        {
            var t = new List<double>();

            // Only the wall thickness t is read, so the list holds a single entry.
            t.Add(weldedSquareHollowSection.t);

            return t;
        }
        private static List<double> GetThicknesses(WeldedRectangularHollowSection weldedRectangularHollowSection)
        {
            var t = new List<double>();

            t.Add(weldedRectangularHollowSection.t);

            return t;
        }
        private static List<double> GetThicknesses(WeldedISection weldedISection)
        {
            var t = new List<double>();

            // Flange and web are both listed, and the caller's Max picks the thicker one. For
            // example, tf 25 and tw 15 give 25.
            t.Add(weldedISection.tf);
            t.Add(weldedISection.tw);

            return t;
        }
        private static List<double> GetThicknesses(WeldedSinglySymmetricISection section)
        {
            var t = new List<double>();

            // Top flange, bottom flange and web are all listed, so whichever of the three is
            // thickest governs.
            t.Add(section.tft);
            t.Add(section.tfb);
            t.Add(section.tw);

            return t;
        }
        private static List<double> GetThicknesses(WeldedChannel weldedChannel)
        {
            var t = new List<double>();

            t.Add(weldedChannel.tf);
            t.Add(weldedChannel.tw);

            return t;
        }
        private static List<double> GetThicknesses(TaperedFlangeISection taperedFlangeISection)
        {
            var t = new List<double>();

            t.Add(taperedFlangeISection.tf);
            t.Add(taperedFlangeISection.tw);

            return t;
        }
        private static List<double> GetThicknesses(TaperedFlangeChannel taperedFlangeChannel)
        {
            var t = new List<double>();

            // Flange and web are listed, and the thicker one is the thickness passed to the
            // material.
            t.Add(taperedFlangeChannel.tf);
            t.Add(taperedFlangeChannel.tw);

            return t;
        }
        private static List<double> GetThicknesses(RoundBar roundBar)
        {
            var t = new List<double>();

            // For a round bar the list holds d, so the material is queried with d itself.
            t.Add(roundBar.d);

            return t;
        }
        private static List<double> GetThicknesses(ParallelFlangeISection parallelFlangeISection)
        {
            var t = new List<double>();

            t.Add(parallelFlangeISection.tf);
            t.Add(parallelFlangeISection.tw);

            return t;
        }
        private static List<double> GetThicknesses(HotRolledSquareHollowSection hotRolledSquareHollowSection)
        {
            var t = new List<double>();

            t.Add(hotRolledSquareHollowSection.t);

            return t;
        }
        private static List<double> GetThicknesses(HotRolledRectangularHollowSection hotRolledRectangularHollowSection)
        {
            var t = new List<double>();

            t.Add(hotRolledRectangularHollowSection.t);

            return t;
        }
        private static List<double> GetThicknesses(HotRolledParallelFlangeChannel hotRolledParallelFlangeChannel)
        {
            var t = new List<double>();

            t.Add(hotRolledParallelFlangeChannel.tf);
            t.Add(hotRolledParallelFlangeChannel.tw);

            return t;
        }
        private static List<double> GetThicknesses(HotRolledEqualLegAngle hotRolledEqualLegAngle)
        {
            // Only t is read, giving a one-entry list.
            var t = new List<double>() { hotRolledEqualLegAngle.t };
            return t;
        }

        private static List<double> GetThicknesses(HotRolledCircularHollowSection hotRolledCircularHollowSection)
        {
            // Only the wall thickness t is read.
            var t = new List<double>() { hotRolledCircularHollowSection.t };
            return t;
        }
        private static List<double> GetThicknesses(FlatBar flatBar)
        {      
            // Lists the smaller of t and b. With t 10 and b 100 the material is queried at 10, and
            // swapping the two values gives the same result.
            var t = new List<double>() { Math.Min(flatBar.t, flatBar.b) };
            return t;
        }
        private static List<double> GetThicknesses(ColdFormedSquareHollowSection coldFormedSquareHollowSection)
        {
            var t = new List<double>() { coldFormedSquareHollowSection.t };
            return t;
        }
        private static List<double> GetThicknesses(ColdFormedRectangularHollowSection coldFormedRectangularHollowSection)
        {
            var t = new List<double>() { coldFormedRectangularHollowSection.t };
            return t;
        }
        private static List<double> GetThicknesses(ColdFormedParallelFlangeChannel coldFormedParallelFlangeChannel)
        {
            // Only t is read, giving a one-entry list.
            var t = new List<double>() { coldFormedParallelFlangeChannel.t };

            return t;
        }

        private static List<double> GetThicknesses(HSQSection hsqSection)
        {
            var t = new List<double>();

            // Bottom flange, top flange and web are all listed, so a thicker bottom flange governs
            // over the top one.
            t.Add(hsqSection.BottomFlangeThickness);
            t.Add(hsqSection.TopFlangeThickness);
            t.Add(hsqSection.WebThickness);

            return t;
        }
        private static List<double> GetThicknesses(HSQHSection hsqhSection)
        {
            var t = new List<double>();

            t.Add(hsqhSection.BottomFlangeThickness);
            t.Add(hsqhSection.TopFlangeThickness);
            t.Add(hsqhSection.WebThickness);

            return t;
        }

        private static List<double> GetThicknesses(HotRolledAngle hotRolledAngle)
        {
            var t = new List<double>();

            // Both flange thicknesses are listed, and the larger one is what GetFy and GetEpsilon
            // use.
            t.Add(hotRolledAngle.HoizontalFlangeThickness);
            t.Add(hotRolledAngle.VerticalFlangeThickness);

            return t;
        }
        private static List<double> GetThicknesses(WeldedAngle weldedAngle)
        {
            var t = new List<double>();

            // Both flange thicknesses are listed, and the caller's Max picks the larger.
            t.Add(weldedAngle.HoizontalFlangeThickness);
            t.Add(weldedAngle.VerticalFlangeThickness);

            return t;
        }
        private static List<double> GetThicknesses(ColdFormedAngle coldFormedAngle)
        {
            // Only Thickness is read, giving a one-entry list.
            var t = new List<double>() { coldFormedAngle.Thickness };

            return t;
        }
        private static List<double> GetThicknesses(TaperedTSection taperedTSection)
        {
            var t = new List<double>();

            // Flange and web thicknesses are listed, and the thicker one governs.
            t.Add(taperedTSection.FlangeThickness);
            t.Add(taperedTSection.WebThickness);

            return t;
        }
        private static List<double> GetThicknesses(WeldedTSection weldedTSection)
        {
            var t = new List<double>();

            // Flange and web thicknesses are listed, and the thicker one governs.
            t.Add(weldedTSection.FlangeThickness);
            t.Add(weldedTSection.WebThickness);

            return t;
        }
    }
}
