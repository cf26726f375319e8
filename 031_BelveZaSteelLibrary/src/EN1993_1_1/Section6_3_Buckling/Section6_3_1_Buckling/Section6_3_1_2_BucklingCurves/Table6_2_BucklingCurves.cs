/*
 * Chooses a buckling curve from a section, a buckling axis and a steel material. The internal
 * entry point reads h and b and takes flange and web thicknesses from the concrete SteelSection
 * type. It then sorts the section into a Table6_2_CrossSectionType, finds its hollow-section kind
 * and works out a steel grade. The private overload switches on the category and hands off to one
 * rule method per category. Thicknesses are multiplied by 1000 before they are compared with the
 * 40 and 100 limits, and yield strengths are compared with multiples of 10^6, so inputs are
 * expected in metres and pascals. Any combination the rules do not match ends in a plain
 * Exception.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using Section = BelveZa.Steel.Library.Models.Section;
using System;
using System.Linq;
using System.Reflection.Metadata;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves
{
    internal static class Table6_2_BucklingCurves
    {
        /// <summary>
        /// GetTable6_2_CrossSectionType throws for any section type it does not list, so such
        /// sections fail here before any rule is applied.
        /// </summary>
        internal static BucklingCurve GetBucklingCurve(
            Section section,
            BucklingAxis bucklingAxis,
            Material.Library.Models.SteelMaterial material)
        {
            double h = section.h;
            double b = section.b;
            double? tf = Get_tf(section);
            double? tw = Get_tw(section);
            // Because a is always null on this path, welded box sections reach their rule with a =
            // 0.
            double? a = null;

            // This returns null for everything except the listed cold-formed and hot-rolled hollow
            // types, and only the HollowSection branch reads it.
            var hollowSectionType = GetHollowSectionType(section);
            var table6_2_CrossSectionType = GetTable6_2_CrossSectionType(section);
            var steelGrade = GetSteelGrade(material);

            return GetBucklingCurve(
                table6_2_CrossSectionType,
                h,
                b,
                tf,
                tw,
                a,
                bucklingAxis,
                steelGrade,
                hollowSectionType);
        }
        /// <summary>
        /// Each branch checks that the dimensions it needs are present, then delegates. The null
        /// checks throw ArgumentNullException when Get_tf found no flange thickness for the
        /// section.
        /// </summary>
        static BucklingCurve GetBucklingCurve(
              Table6_2_CrossSectionType table6_2_CrossSectionType,
              double h,
              double b,
              double? tf,
              double? tw,
              double? a,
              BucklingAxis bucklingAxis,
              Material.Library.Enums.SteelGrade steelGrade,
              HollowSectionType? hollowSectionType
      )
        {
            switch (table6_2_CrossSectionType)
            {
                case Table6_2_CrossSectionType.RolledSection:

                    if (tf == null) throw new ArgumentNullException($"tf is not set - {tf}");
                    return GetRolledSectionBucklingCurve(h, b, tf.Value, bucklingAxis, steelGrade);

                case Table6_2_CrossSectionType.WeldedISection:

                    if (tf == null) throw new ArgumentNullException($"tf is not set - {tf}");
                    return GetWeldedISectionBucklingCurve(tf.Value, bucklingAxis);

                case Table6_2_CrossSectionType.HollowSection:

                    if (hollowSectionType == null) throw new ArgumentNullException($"hollowSectionType is not set - {hollowSectionType}");
                    return GetHollowSectionBucklingCurve(hollowSectionType.Value, steelGrade);

                case Table6_2_CrossSectionType.WeldedBoxSection:

                    if (tf == null) throw new ArgumentNullException($"tf is not set - {tf}");

                    if (a == null)
                    {
                        // tw.Value is safe on the public path, because Get_tw always returns the
                        // wall thickness for both welded box types.
                        return GetWeldedBoxSectionBucklingCurve(0, tf.Value, tw.Value, b, h);
                    }
                    else
                    {
                        return GetWeldedBoxSectionBucklingCurve(a.Value, tf.Value, tw.Value, b, h);
                    }

                case Table6_2_CrossSectionType.U_T_SolidSection:
                    // Channels, T sections and solid bars get one fixed curve, whatever their
                    // dimensions or grade.
                    return GetU_T_Solid_SectionBucklingCurve();

                case Table6_2_CrossSectionType.LSection:
                    return GetLSectionBucklingCurve();

                default:
                    throw new Exception("Buckling curve could not be found");

            }
        }
        private static BucklingCurve GetRolledSectionBucklingCurve(
            double h,
            double b,
            double tf,
            BucklingAxis bucklingAxis,
            Material.Library.Enums.SteelGrade steelGrade
            )
        {


            var h_by_b_ratio = h / b;

            var tf_mm = tf * 1000; //convert to mm


            // A NaN ratio, which occurs when h and b are both zero, fails both outer tests and
            // ends in the exception.
            if (h_by_b_ratio > 1.2)
            {
                if (tf_mm <= 40)
                {
                    if (bucklingAxis == BucklingAxis.y_y)
                    {
                        if (steelGrade.IsS235ToS450()) return BucklingCurve.a;
                        if (steelGrade.IsS460()) return BucklingCurve.a0;
                    }
                    else if (bucklingAxis == BucklingAxis.z_z)
                    {
                        if (steelGrade.IsS235ToS450()) return BucklingCurve.b;
                        if (steelGrade.IsS460()) return BucklingCurve.a0;
                    }
                }
                else if (tf_mm > 40 && tf_mm <= 100)
                {
                    if (bucklingAxis == BucklingAxis.y_y)
                    {
                        if (steelGrade.IsS235ToS450()) return BucklingCurve.b;
                        if (steelGrade.IsS460()) return BucklingCurve.a;
                    }
                    else if (bucklingAxis == BucklingAxis.z_z)
                    {
                        if (steelGrade.IsS235ToS450()) return BucklingCurve.c;
                        if (steelGrade.IsS460()) return BucklingCurve.a;
                    }
                }
            }
            else if (h_by_b_ratio <= 1.2)
            {
                if (tf_mm <= 100)
                {
                    if (bucklingAxis == BucklingAxis.y_y)
                    {
                        if (steelGrade.IsS235ToS450()) return BucklingCurve.b;
                        if (steelGrade.IsS460()) return BucklingCurve.a;
                    }
                    else if (bucklingAxis == BucklingAxis.z_z)
                    {
                        if (steelGrade.IsS235ToS450()) return BucklingCurve.c;
                        if (steelGrade.IsS460()) return BucklingCurve.a;
                    }
                }
                else if (tf_mm > 100)
                {
                    // For flanges over 100 mm, both axes share the same curve.
                    if (bucklingAxis == BucklingAxis.y_y || bucklingAxis == BucklingAxis.z_z)
                    {
                        if (steelGrade.IsS235ToS450()) return BucklingCurve.d;
                        if (steelGrade.IsS460()) return BucklingCurve.c;
                    }
                }
            }

            // This is reached for grades outside S235–S460, for axes other than y_y and z_z, and
            // for unmatched thickness ranges.
            throw new Exception("Buckling curve could not be found");
        }
        private static BucklingCurve GetWeldedISectionBucklingCurve(double tf, BucklingAxis bucklingAxis)
        {
            var tf_mm = tf * 1000; //convert to mm


            if (tf_mm <= 40)
            {
                if (bucklingAxis == BucklingAxis.y_y)
                {
                    return BucklingCurve.b;
                }
                else if (bucklingAxis == BucklingAxis.z_z)
                {
                    return BucklingCurve.c;
                }
            }
            else if (tf_mm > 40)
            {
                if (bucklingAxis == BucklingAxis.y_y)
                {
                    return BucklingCurve.c;
                }
                else if (bucklingAxis == BucklingAxis.z_z)
                {
                    return BucklingCurve.d;
                }
            }

            throw new Exception("Buckling curve could not be found");
        }
        /// <summary>
        /// Hot-rolled hollow sections depend on the grade, while cold-formed ones always get curve
        /// c.
        /// </summary>
        private static BucklingCurve GetHollowSectionBucklingCurve(
            HollowSectionType hollowSectionType,
            Material.Library.Enums.SteelGrade steelGrade
            )
        {
            if (hollowSectionType == HollowSectionType.HotRolled)
            {
                if (steelGrade.IsS235ToS450())
                {
                    return BucklingCurve.a;
                }
                if (steelGrade.IsS460())
                {
                    return BucklingCurve.a0;
                }
            }
            else if (hollowSectionType == HollowSectionType.ColdFormed)
            {
                return BucklingCurve.c;
            }

            throw new Exception("Buckling curve could not be found");
        }
        /// <summary>
        /// Curve c is returned only when all three conditions hold. With tf = tw = 0.01, b = 0.2
        /// and h = 0.25, b/tf = 20 and h/tw = 25; a = 0.006 &gt; 0.005 gives c, but a = 0 gives b.
        /// </summary>
        private static BucklingCurve GetWeldedBoxSectionBucklingCurve(double a, double tf, double tw, double b, double h)
        {
            if (a > 0.5 * tf && b / tf < 30 && h / tw < 30)
            {
                return BucklingCurve.c;
            }
            else
            {
                return BucklingCurve.b;
            }
        }
        private static BucklingCurve GetU_T_Solid_SectionBucklingCurve()
        {
            return BucklingCurve.c;
        }
        private static BucklingCurve GetLSectionBucklingCurve()
        {
            return BucklingCurve.b;
        }
        /// <summary>
        /// A non-zero enum value is taken as an explicit grade. Otherwise the largest Fy among the
        /// material's Fys decides, and Max throws InvalidOperationException if Fys is empty.
        /// </summary>
        static Material.Library.Enums.SteelGrade GetSteelGrade(Material.Library.Models.SteelMaterial material)
        {
            //From steel grade model
            if ((int)material.SteelGrade != 0) return material.SteelGrade;

            var maxFy = material.Fys.Max(item => item.Fy); //If the fyd is specified for multiple thickness get the largest - Conservative assumption!!!
            double fy = maxFy;


            // The bands run in pascals and are closed at the top: fy = 300e6 falls in (275e6,
            // 355e6] and gives S355. Anything above 460e6 also maps to S460. Only a NaN fy fails
            // every test and reaches the final throw.
            if (fy <= 235 * Math.Pow(10, 6)) return Material.Library.Enums.SteelGrade.S235;
            if (fy > 235 * Math.Pow(10, 6) && fy <= 275 * Math.Pow(10, 6)) return Material.Library.Enums.SteelGrade.S275;
            if (fy > 275 * Math.Pow(10, 6) && fy <= 355 * Math.Pow(10, 6)) return Material.Library.Enums.SteelGrade.S355;
            if (fy > 355 * Math.Pow(10, 6) && fy <= 420 * Math.Pow(10, 6)) return Material.Library.Enums.SteelGrade.S420;
            if (fy > 420 * Math.Pow(10, 6) && fy <= 450 * Math.Pow(10, 6)) return Material.Library.Enums.SteelGrade.S450;
            if (fy > 450 * Math.Pow(10, 6) && fy <= 460 * Math.Pow(10, 6)) return Material.Library.Enums.SteelGrade.S460;
            if (fy > 460 * Math.Pow(10, 6)) return Material.Library.Enums.SteelGrade.S460;

            throw new Exception("Unknown steel grade");
        }
        /// <summary>
        /// Any grade that is neither one of these five nor S460 makes both helpers false, so the
        /// rule methods fall through to their exception.
        /// </summary>
        static bool IsS235ToS450(this Material.Library.Enums.SteelGrade steelGrade)
        {
            if (steelGrade == Material.Library.Enums.SteelGrade.S235 ||
                steelGrade == Material.Library.Enums.SteelGrade.S275 ||
                steelGrade == Material.Library.Enums.SteelGrade.S355 ||
                steelGrade == Material.Library.Enums.SteelGrade.S420 ||
                steelGrade == Material.Library.Enums.SteelGrade.S450)
                return true;

            return false;
        }
        static bool IsS460(this Material.Library.Enums.SteelGrade steelGrade)
        {
            return steelGrade == Material.Library.Enums.SteelGrade.S460;
        }

        /// <summary>
        /// Welded hollow sections return null here, because they are sorted as WeldedBoxSection and
        /// that branch does not use the hollow kind.
        /// </summary>
        static HollowSectionType? GetHollowSectionType(Section section)
        {
            switch (section.SteelSection)
            {
                case ColdFormedRectangularHollowSection:
                case ColdFormedSquareHollowSection:
                    return HollowSectionType.ColdFormed;
                case HotRolledRectangularHollowSection:
                case HotRolledSquareHollowSection:
                case HotRolledCircularHollowSection:
                    return HollowSectionType.HotRolled;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Only HotRolledEqualLegAngle maps to LSection. Channels, round bars and flat bars all
        /// share U_T_SolidSection.
        /// </summary>
        static Table6_2_CrossSectionType GetTable6_2_CrossSectionType(Section section)
        {
            switch (section.SteelSection)
            {
                case ParallelFlangeISection:
                case TaperedFlangeISection:
                    return Table6_2_CrossSectionType.RolledSection;


                case WeldedISection:
                case WeldedSinglySymmetricISection:
                    return Table6_2_CrossSectionType.WeldedISection;


                case ColdFormedRectangularHollowSection:
                case ColdFormedSquareHollowSection:
                case HotRolledRectangularHollowSection:
                case HotRolledSquareHollowSection:
                case HotRolledCircularHollowSection:
                    return Table6_2_CrossSectionType.HollowSection;


                case WeldedRectangularHollowSection:
                case WeldedSquareHollowSection:
                    return Table6_2_CrossSectionType.WeldedBoxSection;


                case HotRolledParallelFlangeChannel:
                case ColdFormedParallelFlangeChannel:
                case TaperedFlangeChannel:
                case WeldedChannel:
                case RoundBar:
                case FlatBar:
                    return Table6_2_CrossSectionType.U_T_SolidSection;

                case HotRolledEqualLegAngle:
                    return Table6_2_CrossSectionType.LSection;
            }

            throw new Exception("Cross Section Type could not be found");
        }

        /// <summary>
        /// For the singly symmetric welded I, the thicker of the two flanges is used. For welded
        /// box sections the single wall thickness t serves as tf, and Get_tw returns the same t as
        /// tw.
        /// </summary>
        static double? Get_tf(Section section)
        {
            switch (section.SteelSection)
            {
                case ParallelFlangeISection pi:
                    return pi.tf;
                case TaperedFlangeISection ti:
                    return ti.tf;
                case WeldedISection wi:
                    return wi.tf;
                case WeldedSinglySymmetricISection wsi:
                    return Math.Max(wsi.tfb, wsi.tft);
                case WeldedRectangularHollowSection wrhs:
                    return wrhs.t;
                case WeldedSquareHollowSection wshs:
                    return wshs.t;
            }

            return null;
        }
        static double? Get_tw(Section section)
        {
            switch (section.SteelSection)
            {
                case WeldedRectangularHollowSection wrhs:
                    return wrhs.t;
                case WeldedSquareHollowSection wshs:
                    return wshs.t;
            }

            return null;
        }

    }
}
