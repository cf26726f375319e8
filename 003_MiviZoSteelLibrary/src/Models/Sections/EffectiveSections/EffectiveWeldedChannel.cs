/*
 * Builds the effective cross-section of a welded channel, with the web reduced as an internal part
 * and the two flanges as outstand flanges. The constructor takes the kept widths at each end of
 * the web and of both flanges from matching effective sub-panels, or half of c per end when none
 * matches. GetShape cuts up to three rectangular holes into a fresh gross outline and recentres
 * it, and GeometryIsValid bounds the widths. Stress points are derived from the gross channel, and
 * the sub-panels read the effective stress points by index.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveWeldedChannel : EffectiveSection
    {
        public EffectiveWeldedChannel(WeldedChannel section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            // Each supplied effective sub-panel must belong to this channel. An empty list is
            // accepted and leaves every part at its default widths.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }

            // Index 0 is treated as the web and must be an InternalPart when no effective part
            // matches, and a match of another type falls back to the default. a2 becomes the top
            // width and a1 the bottom width.
            var WebInternalPart = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveInternalPart;
            if (WebInternalPart != null)
            {
                bTop_web = WebInternalPart.a2;
                bBottom_web = WebInternalPart.a1;
            }
            else
            {
                bTop_web = ((InternalPart)section.SubPanels[0]).c / 2;
                bBottom_web = ((InternalPart)section.SubPanels[0]).c / 2;
            }

            // Index 1 is the top flange and index 2 the bottom flange; on both, a1 is the left
            // width and a2 the right width.
            var topFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
            if (topFlange != null)
            {
                bLeft_TopFlange = topFlange.a1;
                bRight_TopFlange = topFlange.a2;
            }
            else
            {
                bLeft_TopFlange = ((OutstandFlange)section.SubPanels[1]).c / 2;
                bRight_TopFlange = ((OutstandFlange)section.SubPanels[1]).c / 2;
            }

            var bottomFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) as EffectiveOutstandFlange;
            if (bottomFlange != null)
            {
                bLeft_BottomFlange = bottomFlange.a1;
                bRight_BottomFlange = bottomFlange.a2;
            }
            else
            {
                bLeft_BottomFlange = ((OutstandFlange)section.SubPanels[2]).c / 2;
                bRight_BottomFlange = ((OutstandFlange)section.SubPanels[2]).c / 2;
            }
        }

        public WeldedChannel WeldedChannel => this.BaseSection as WeldedChannel ?? throw new Exception("Invalid base section type");
        public double bLeft_TopFlange { get; }
        public double bRight_TopFlange { get; }
        public double bLeft_BottomFlange { get; }
        public double bRight_BottomFlange { get; }
        public double bTop_web { get; }
        public double bBottom_web { get; }

        protected override Shape GetShape()
        {
            double Width = WeldedChannel.b;
            double WebThickness = WeldedChannel.tw;
            double FlangeThickness = WeldedChannel.tf;
            double Height = WeldedChannel.h;

            // Each width must be a non-negative number, and the comparison here uses the raw,
            // unrounded value.
            if (bLeft_TopFlange < 0 || double.IsNaN(bLeft_TopFlange))
            {
                throw new ArgumentException($"{bLeft_TopFlange} is not a valid input for {nameof(bLeft_TopFlange)}", nameof(bLeft_TopFlange));
            }
            if (bRight_TopFlange < 0 || double.IsNaN(bRight_TopFlange))
            {
                throw new ArgumentException($"{bRight_TopFlange} is not a valid input for {nameof(bRight_TopFlange)}", nameof(bRight_TopFlange));
            }
            if (bLeft_BottomFlange < 0 || double.IsNaN(bLeft_BottomFlange))
            {
                throw new ArgumentException($"{bLeft_BottomFlange} is not a valid input for {nameof(bLeft_BottomFlange)}", nameof(bLeft_BottomFlange));
            }
            if (bRight_BottomFlange < 0 || double.IsNaN(bRight_BottomFlange))
            {
                throw new ArgumentException($"{bRight_BottomFlange} is not a valid input for {nameof(bRight_BottomFlange)}", nameof(bRight_BottomFlange));
            }
            if (bTop_web < 0 || double.IsNaN(bTop_web))
            {
                throw new ArgumentException($"{bTop_web} is not a valid input for {nameof(bTop_web)}", nameof(bTop_web));
            }
            if (bBottom_web < 0 || double.IsNaN(bBottom_web))
            {
                throw new ArgumentException($"{bBottom_web} is not a valid input for {nameof(bBottom_web)}", nameof(bBottom_web));
            }

            // The holes go into a freshly built gross channel outline.
            Shape shape = new WeldedChannel(Height, Width, WebThickness, FlangeThickness).Shape;

            double MaxZ = shape.MaxZ();
            double MinZ = shape.MinZ();
            double MaxY = shape.MaxY();
            double MinY = shape.MinY();

            List<Shape> SubShapes = new List<Shape>();

            // The flange holes assume the web lies against MinY and the flanges run toward MaxY.
            // Each hole starts past the web plus the left width and stops at MaxY less the right
            // width, through the flange thickness. For example, b 100, tw 10, left 20 and right 30
            // give 50 < 90, so a 40-wide hole runs from MinY + 30 to MaxY - 30.
            if (Math.Round(bRight_TopFlange + bLeft_TopFlange, 6) < Math.Round(Width - WebThickness, 6))
            {
                double RectangleHolePostion_y1 = MinY + WebThickness + bLeft_TopFlange;
                double RectangleHolePostion_z1 = MaxZ - FlangeThickness;
                double RectangleHolePostion_y2 = MaxY - bRight_TopFlange;
                double RectangleHolePostion_z2 = MaxZ;
                Shape subShape = GetRectangularHole(RectangleHolePostion_y1, RectangleHolePostion_z1, RectangleHolePostion_y2, RectangleHolePostion_z2);
                SubShapes.Add(subShape);
            }

            // The bottom-flange hole mirrors the top one, between MinZ and MinZ + tf.
            if (Math.Round(bRight_BottomFlange + bLeft_BottomFlange, 6) < Math.Round(Width - WebThickness, 6))
            {
                double RectangleHolePostion_y1 = MinY + WebThickness + bLeft_BottomFlange;
                double RectangleHolePostion_z1 = MinZ;
                double RectangleHolePostion_y2 = MaxY - bRight_BottomFlange;
                double RectangleHolePostion_z2 = MinZ + FlangeThickness;
                Shape subShape = GetRectangularHole(RectangleHolePostion_y1, RectangleHolePostion_z1, RectangleHolePostion_y2, RectangleHolePostion_z2);
                SubShapes.Add(subShape);
            }

            // The web hole lies within the web thickness between the flanges. For example, h 200,
            // tf 10, bottom 50 and top 40 give 90 < 180, so the hole has height 90, from MinZ + 60
            // to MaxZ - 50. Sums equal to the clear height, compared at six decimals, cut no hole.
            if (Math.Round(bTop_web + bBottom_web, 6) < Math.Round(Height - FlangeThickness * 2, 6))
            {
                double RectangleHolePostion_y1 = MinY + 0;
                double RectangleHolePostion_z1 = MinZ + FlangeThickness + bBottom_web;
                double RectangleHolePostion_y2 = MinY + WebThickness;
                double RectangleHolePostion_z2 = MaxZ - FlangeThickness - bTop_web;
                Shape subShape = GetRectangularHole(RectangleHolePostion_y1, RectangleHolePostion_z1, RectangleHolePostion_y2, RectangleHolePostion_z2);
                SubShapes.Add(subShape);
            }

            shape.SubShapes.AddRange(SubShapes);
            // Recentring lets the base class measure eNz, eNy and the moduli from the effective
            // centroid.
            shape.MoveCenterToCentroid();

            // Only a 0.1 percent excess over the gross area is tolerated.
            if (shape.A() > this.BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return shape;
        }

        protected override List<StressPoint> GetStressPoints()
        {
            List<StressPoint> EffectiveStressPoints = new List<StressPoint>();

            // There is one effective point per gross point, in the same order, so the indices used
            // in GetSubPanels name the same positions as in the gross list.
            foreach (StressPoint StressPoint in this.BaseSection.StressPoints)
            {
                EffectiveStressPoints.Add(new StressPoint(StressPoint.Y + eNz, StressPoint.Z + eNy,
                    StressPoint.t, StressPoint.Omega, this.A, this.Iy, this.Iz, StressPoint.It,  StressPoint.IOmega, StressPoint.Sy, StressPoint.Sz, StressPoint.SOmega, StressPoint.TauMxTCalculator));
            }

            return EffectiveStressPoints;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // The indices pick effective stress points as the end points of each part: 9 and 8 for
            // the web, 2 and 0 for the top flange, and 5 and 7 for the bottom flange. The list
            // order matches the gross sub-panels, and the gross channel must yield at least ten
            // stress points. StressPoints is non-null here because SubPanels calls this only after
            // the validity check.
            var SubPanel1 = new InternalPart(WeldedChannel.tw, StressPoints[9], StressPoints[8]);
            var SubPanel2 = new OutstandFlange(WeldedChannel.tf, StressPoints[2], StressPoints[0]);
            var SubPanel3 = new OutstandFlange(WeldedChannel.tf, StressPoints[5], StressPoints[7]);

            return new List<ISubPanel>() { SubPanel1, SubPanel2, SubPanel3 };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid)
            {
                return false;
            }

            // Negative widths after rounding to ten decimals make the geometry invalid rather than
            // throwing.
            if (Math.Round(bLeft_TopFlange, 10) < 0 || Math.Round(bRight_TopFlange, 10) < 0 || Math.Round(bLeft_BottomFlange, 10) < 0 ||
               Math.Round(bRight_BottomFlange, 10) < 0 || Math.Round(bBottom_web, 10) < 0 || Math.Round(bTop_web, 10) < 0)
            {
                return false;
            }

            // The flange widths together may fill at most b minus tw, and the web widths at most h
            // minus twice tf. Reaching a limit exactly is valid.
            double Max_bTop = Math.Round(WeldedChannel.b - WeldedChannel.tw, 10);
            double Max_bCenter = Math.Round(WeldedChannel.h - WeldedChannel.tf * 2, 10);

            if (Math.Round(bLeft_TopFlange + bRight_TopFlange, 10) > Max_bTop ||
                Math.Round(bLeft_BottomFlange + bRight_BottomFlange, 10) > Max_bTop || Math.Round(bBottom_web + bTop_web, 10) > Max_bCenter)
            {
                return false;
            }

            return true;
        }
    }
}
