/*
 * Builds the effective cross-section of a welded angle whose two outstand legs have been reduced
 * to effective widths. The constructor reads the kept widths at each end of the vertical and
 * horizontal legs from matching effective sub-panels, defaulting to half of c per end when none
 * matches. GetShape cuts a rectangular hole in each leg between its kept ends and recentres the
 * result. GeometryIsValid bounds the widths by the leg lengths, and the stress points and
 * sub-panels are rebuilt from the gross angle.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveWeldedAngle : EffectiveSection
    {
        public EffectiveWeldedAngle(WeldedAngle section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            // Every effective sub-panel must be one of the gross section's sub-panels. An empty
            // list passes and leaves both legs at their default widths.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }

            // Index 0 is taken as the vertical leg. A match that is not an EffectiveOutstandFlange
            // becomes null and is treated like no match. a2 is the top-end width and a1 the
            // bottom-end width.
            EffectiveOutstandFlange? verticalPart = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveOutstandFlange;
            if (verticalPart != null)
            {
                bVertical_Top = verticalPart.a2;
                bVertical_Bottom = verticalPart.a1;
            }
            else
            {
                // Half of c on each end makes the two kept widths together equal c.
                bVertical_Top = ((OutstandFlange)section.SubPanels[0]).c / 2;
                bVertical_Bottom = ((OutstandFlange)section.SubPanels[0]).c / 2;
            }

            EffectiveOutstandFlange? horizontalPart = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
            if (horizontalPart != null)
            {
                // On the horizontal leg, a2 is the right-end width and a1 the left-end width.
                bHoizontal_Right = horizontalPart.a2;
                bHoizontal_Left = horizontalPart.a1;
            }
            else
            {
                bHoizontal_Right = ((OutstandFlange)section.SubPanels[1]).c / 2;
                bHoizontal_Left = ((OutstandFlange)section.SubPanels[1]).c / 2;
            }
        }

        public WeldedAngle WeldedAngle => this.BaseSection as WeldedAngle ?? throw new Exception("Invalid base section");

        public double bVertical_Top { get; }
        public double bVertical_Bottom { get; }
        public double bHoizontal_Right { get; }
        public double bHoizontal_Left { get; }

        protected override Shape GetShape()
        {
            double VerticalFlangeThickness = WeldedAngle.VerticalFlangeThickness;
            double HoizontalFlangeThickness = WeldedAngle.HoizontalFlangeThickness;
            double Width = WeldedAngle.Width;
            double Depth = WeldedAngle.Depth;

            // Rounding to ten decimals lets tiny negative values from floating-point error, such
            // as -1e-12, pass as zero.
            if (Math.Round(bVertical_Top, 10) < 0 || double.IsNaN(bVertical_Top))
            {
                throw new ArgumentException($"{bVertical_Top} is not a valid input for {nameof(bVertical_Top)}", nameof(bVertical_Top));
            }
            if (Math.Round(bVertical_Bottom, 10) < 0 || double.IsNaN(bVertical_Bottom))
            {
                throw new ArgumentException($"{bVertical_Bottom} is not a valid input for {nameof(bVertical_Bottom)}", nameof(bVertical_Bottom));
            }
            if (Math.Round(bHoizontal_Right, 10) < 0 || double.IsNaN(bHoizontal_Right))
            {
                throw new ArgumentException($"{bHoizontal_Right} is not a valid input for {nameof(bHoizontal_Right)}", nameof(bHoizontal_Right));
            }
            if (Math.Round(bHoizontal_Left, 10) < 0 || double.IsNaN(bHoizontal_Left))
            {
                throw new ArgumentException($"{bHoizontal_Left} is not a valid input for {nameof(bHoizontal_Left)}", nameof(bHoizontal_Left));
            }

            // A new gross angle supplies the outer outline, and the holes are added to this copy
            // rather than to the base section's own shape.
            Shape shape = new WeldedAngle(Depth, Width, VerticalFlangeThickness, HoizontalFlangeThickness).Shape;

            double MaxZ = shape.MaxZ();
            double MinZ = shape.MinZ();
            double MaxY = shape.MaxY();
            double MinY = shape.MinY();

            List<Shape> SubShapes = new List<Shape>();

            // The vertical hole is cut only if the kept widths leave a gap in the leg length Depth
            // minus the horizontal thickness. For example, Depth 100, thickness 10, top 30 and
            // bottom 20 give 50 < 90, so a hole of height 40 spans from MaxZ - 30 down to MinZ +
            // 10 + 20.
            if (Math.Round(bVertical_Top + bVertical_Bottom, 6) < Math.Round(Depth - HoizontalFlangeThickness, 6))
            {
                double RectangleHolePostion_y1 = MinY + 0;
                double RectangleHolePostion_z1 = MaxZ - bVertical_Top;
                double RectangleHolePostion_y2 = MinY + VerticalFlangeThickness;
                double RectangleHolePostion_z2 = MinZ + HoizontalFlangeThickness + bVertical_Bottom;
                Shape subShape = GetRectangularHole(RectangleHolePostion_y1, RectangleHolePostion_z1, RectangleHolePostion_y2, RectangleHolePostion_z2);
                SubShapes.Add(subShape);
            }

            // The horizontal hole runs through the horizontal thickness, from the vertical leg
            // plus the left width to MaxY minus the right width. It is skipped when the widths
            // fill Width minus the vertical thickness.
            if (Math.Round(bHoizontal_Right + bHoizontal_Left, 6) < Math.Round(Width - VerticalFlangeThickness, 6))
            {
                double RectangleHolePostion_y1 = MinY + VerticalFlangeThickness + bHoizontal_Left;
                double RectangleHolePostion_z1 = MinZ + 0;
                double RectangleHolePostion_y2 = MaxY - bHoizontal_Right;
                double RectangleHolePostion_z2 = MinZ + HoizontalFlangeThickness;
                Shape subShape = GetRectangularHole(RectangleHolePostion_y1, RectangleHolePostion_z1, RectangleHolePostion_y2, RectangleHolePostion_z2);
                SubShapes.Add(subShape);
            }

            shape.SubShapes.AddRange(SubShapes);
            // Recentring on the effective centroid makes eNz, eNy and the elastic moduli in the
            // base class measure from the effective axes.
            shape.MoveCenterToCentroid();

            // The effective area may exceed the gross area by at most 0.1 percent; beyond that an
            // exception is thrown.
            if (shape.A() > this.BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return shape;
        }

        protected override List<StressPoint> GetStressPoints()
        {
            List<StressPoint> EffectiveStressPoints = new List<StressPoint>();

            // Keeps the gross stress points in order, shifting each by eNz and eNy and swapping in
            // the effective A, Iy and Iz. Thickness, sectorial and first-moment values and the
            // shear calculator stay those of the gross section.
            foreach (StressPoint StressPoint in this.BaseSection.StressPoints)
            {
                EffectiveStressPoints.Add(new StressPoint(StressPoint.Y + eNz, StressPoint.Z + eNy,
                    StressPoint.t, StressPoint.Omega, this.A, this.Iy, this.Iz, StressPoint.It,  StressPoint.IOmega, StressPoint.Sy, StressPoint.Sz, StressPoint.SOmega, StressPoint.TauMxTCalculator));
            }

            return EffectiveStressPoints;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // The sub-panels are rebuilt from the gross angle's own sub-panel stress points and
            // dimensions, in the same order as the gross list.
            var SubPanel1 = new OutstandFlange(WeldedAngle.VerticalFlangeThickness, ((OutstandFlange)WeldedAngle.SubPanels[0]).StressPoint1, ((OutstandFlange)WeldedAngle.SubPanels[0]).StressPoint2);
            var SubPanel2 = new OutstandFlange(WeldedAngle.HoizontalFlangeThickness, ((OutstandFlange)WeldedAngle.SubPanels[1]).StressPoint1, ((OutstandFlange)WeldedAngle.SubPanels[1]).StressPoint2);
            var SubPanel3 = new AnglePart(((AnglePart)WeldedAngle.SubPanels[2]).h, ((AnglePart)WeldedAngle.SubPanels[2]).b, ((AnglePart)WeldedAngle.SubPanels[2]).t);

            return new List<ISubPanel>() { SubPanel1, SubPanel2, SubPanel3 };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid)
            {
                return false;
            }

            // Unlike GetShape, this check returns false instead of throwing, so reading A or
            // StressPoints with bad widths gives NaN or null.
            if (Math.Round(bVertical_Top, 10) < 0 || Math.Round(bVertical_Bottom, 10) < 0 || Math.Round(bHoizontal_Right, 10) < 0 || Math.Round(bHoizontal_Left, 10) < 0
                || double.IsNaN(bVertical_Top) || double.IsNaN(bVertical_Bottom) || double.IsNaN(bHoizontal_Right) || double.IsNaN(bHoizontal_Left))
            {
                return false;
            }

            double Max_bVertical = Math.Round(WeldedAngle.Depth - WeldedAngle.HoizontalFlangeThickness, 10);
            double Max_bHoizontal = Math.Round(WeldedAngle.Width - WeldedAngle.VerticalFlangeThickness, 10);

            // The widths may at most fill the leg lengths. Sums that exactly equal the limit are
            // valid and lead GetShape to cut no hole.
            if (Math.Round(bVertical_Top + bVertical_Bottom, 10) > Max_bVertical || Math.Round(bHoizontal_Right + bHoizontal_Left, 10) > Max_bHoizontal)
            {
                return false;
            }

            return true;
        }
    }
}
