/*
 * Builds the effective cross-section of a welded rectangular hollow section by cutting a
 * rectangular hole into each of its four walls wherever that wall's two effective widths do not
 * cover its flat part. The constructor reads the widths from the supplied effective sub-panels,
 * matched to the base section's sub-panels at indices 0 to 3 (top, left, right, bottom). If a wall
 * has no match, it defaults to fully effective. GetShape cuts the holes, recentres on the new
 * centroid and guards the area, GetStressPoints re-expresses the base stress points with the
 * reduced properties, and GeometryIsValid checks the same width limits as a boolean.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveWeldedRectangularHollowSection : EffectiveSection
    {
        //Inputs
        public EffectiveWeldedRectangularHollowSection(WeldedRectangularHollowSection section, List<IEffectiveSubPanel> effectiveSubPanels)
            : base(section)
        {
            // Any effective sub-panel that does not wrap one of this section's sub-panels aborts
            // construction; an empty list passes and leaves every wall fully effective.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }

            // Find gives null when nothing wraps sub-panel 0, and null or another type fails the
            // pattern. For the top wall, a1 is kept from the left corner and a2 from the right
            // corner.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveInternalPart topEffectiveInternalPart)
            {
                bLeft_Top = topEffectiveInternalPart.a1;
                bRight_Top = topEffectiveInternalPart.a2;
            }
            else
            {
                // When there is no reduction, half of c is kept from each end, so the pair sums to
                // c; the cast throws if the sub-panel is not an InternalPart.
                bLeft_Top = ((InternalPart)section.SubPanels[0]).c / 2;
                bRight_Top = ((InternalPart)section.SubPanels[0]).c / 2;
            }

            // Sub-panel 1 is the left wall, with a1 kept from the bottom corner and a2 from the
            // top.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveInternalPart leftEffectiveInternalPart)
            {
                bBottom_Left = leftEffectiveInternalPart.a1;
                bTop_Left = leftEffectiveInternalPart.a2;
            }
            else
            {
                bBottom_Left = ((InternalPart)section.SubPanels[1]).c / 2;
                bTop_Left = ((InternalPart)section.SubPanels[1]).c / 2;
            }

            // Sub-panel 2 is the right wall, mapped like the left one: a1 at the bottom, a2 at the
            // top.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) is EffectiveInternalPart rightEffectiveInternalPart)
            {
                bBottom_Right = rightEffectiveInternalPart.a1;
                bTop_Right = rightEffectiveInternalPart.a2;
            }
            else
            {
                bBottom_Right = ((InternalPart)section.SubPanels[2]).c / 2;
                bTop_Right = ((InternalPart)section.SubPanels[2]).c / 2;
            }

            // Sub-panel 3 is the bottom wall, mapped like the top one: a1 from the left, a2 from
            // the right.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[3]) is EffectiveInternalPart bottomEffectiveInternalPart)
            {
                bLeft_Bottom = bottomEffectiveInternalPart.a1;
                bRight_Bottom = bottomEffectiveInternalPart.a2;
            }
            else
            {
                bLeft_Bottom = ((InternalPart)section.SubPanels[3]).c / 2;
                bRight_Bottom = ((InternalPart)section.SubPanels[3]).c / 2;
            }
        }

        //Properties
        public WeldedRectangularHollowSection WeldedRectangularHollowSection
        {
            // This is null if BaseSection is another type; the constructor only passes a
            // WeldedRectangularHollowSection.
            get => BaseSection as WeldedRectangularHollowSection;
        }
        /// <summary>
        /// Eight effective widths, two per wall, each measured from a corner's inner face along the
        /// flat part; the name's suffix is the wall and its prefix is the end measured from.
        /// </summary>
        public double bLeft_Top { get; }
        public double bRight_Top { get; }
        public double bTop_Right { get; }
        public double bBottom_Right { get; }
        public double bLeft_Bottom { get; }
        public double bRight_Bottom { get; }
        public double bTop_Left { get; }
        public double bBottom_Left { get; }


        //Overrides
        protected override Shape GetShape()
        {
            double b = WeldedRectangularHollowSection.b;
            double t = WeldedRectangularHollowSection.t;
            double h = WeldedRectangularHollowSection.h;

            // NaN fails every comparison, so it has to be rejected explicitly or it would pass the
            // hole tests below.
            if ((bLeft_Top < 0) || double.IsNaN(bLeft_Top)) { throw new ArgumentException($"{bLeft_Top} is not a valid input for {nameof(bLeft_Top)}", nameof(bLeft_Top)); }
            if ((bRight_Top < 0) || double.IsNaN(bRight_Top)) { throw new ArgumentException($"{bRight_Top} is not a valid input for {nameof(bRight_Top)}", nameof(bRight_Top)); }
            if ((bTop_Right < 0) || double.IsNaN(bTop_Right)) { throw new ArgumentException($"{bTop_Right} is not a valid input for {nameof(bTop_Right)}", nameof(bTop_Right)); }
            if ((bBottom_Right < 0) || double.IsNaN(bBottom_Right)) { throw new ArgumentException($"{bBottom_Right} is not a valid input for {nameof(bBottom_Right)}", nameof(bBottom_Right)); }
            if ((bLeft_Bottom < 0) || double.IsNaN(bLeft_Bottom)) { throw new ArgumentException($"{bLeft_Bottom} is not a valid input for {nameof(bLeft_Bottom)}", nameof(bLeft_Bottom)); }
            if ((bRight_Bottom < 0) || double.IsNaN(bRight_Bottom)) { throw new ArgumentException($"{bRight_Bottom} is not a valid input for {nameof(bRight_Bottom)}", nameof(bRight_Bottom)); }
            if ((bTop_Left < 0) || double.IsNaN(bTop_Left)) { throw new ArgumentException($"{bTop_Left} is not a valid input for {nameof(bTop_Left)}", nameof(bTop_Left)); }
            if ((bBottom_Left < 0) || double.IsNaN(bBottom_Left)) { throw new ArgumentException($"{bBottom_Left} is not a valid input for {nameof(bBottom_Left)}", nameof(bBottom_Left)); }

            // The holes are added to the shape returned here, and the bounds below are read from
            // it.
            Shape BaseShape = WeldedRectangularHollowSection.GetNewShape();

            double maxZ = BaseShape.MaxZ();
            double minZ = BaseShape.MinZ();
            double maxY = BaseShape.MaxY();
            double minY = BaseShape.MinY();


            List<Shape> holes = new List<Shape>();

            // Rounded to 6 decimals so that rounding noise does not cut slivers. Example: b = 150
            // and t = 10 give a flat width of 130. With bLeft_Top = 40, bRight_Top = 50 and minY =
            // -75, the hole spans y = -25 to y = 15, a 40-wide gap through the top wall's
            // thickness.
            if (Math.Round(bLeft_Top + bRight_Top, 6) < Math.Round(b - 2 * t, 6))
            {
                double hy1 = minY + t + bLeft_Top;
                double hz1 = maxZ - t;
                double hy2 = maxY - t - bRight_Top;
                double hz2 = maxZ;

                Shape hole_LeftTopFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_LeftTopFlange);
            }

            // Right wall: the hole spans the wall thickness from maxY - t to maxY, and runs
            // between the kept bottom and top widths above the bottom wall and below the top wall.
            if (Math.Round(bTop_Right + bBottom_Right, 6) < Math.Round(h - 2 * t, 6))
            {
                double hy1 = maxY - t;
                double hz1 = minZ + t + bBottom_Right;
                double hy2 = maxY;
                double hz2 = maxZ - t - bTop_Right;

                Shape hole_LeftTopFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_LeftTopFlange);
            }

            // Bottom wall: same Y limits as the top wall, through the thickness from minZ to minZ
            // + t.
            if (Math.Round(bLeft_Bottom + bRight_Bottom, 6) < Math.Round(b - 2 * t, 6))
            {
                double hy1 = minY + t + bLeft_Bottom;
                double hz1 = minZ;
                double hy2 = maxY - t - bRight_Bottom;
                double hz2 = minZ + t;

                Shape hole_LeftTopFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_LeftTopFlange);
            }

            // Left wall: the hole spans minY to minY + t, with the same Z limits as the right wall
            // but using the left widths.
            if (Math.Round(bTop_Left + bBottom_Left, 6) < Math.Round(h - 2 * t, 6))
            {
                double hy1 = minY;
                double hz1 = minZ + t + bBottom_Left;
                double hy2 = minY + t;
                double hz2 = maxZ - t - bTop_Left;

                Shape hole_LeftTopFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_LeftTopFlange);
            }

            // The holes are attached as sub-shapes of the gross outline.
            BaseShape.SubShapes.AddRange(holes);

            // Recentring comes after the holes so that the origin sits on the reduced section's
            // centroid, which eNy and eNz below depend on.
            BaseShape.MoveCenterToCentroid();

            // There is a 0.1 % tolerance: a gross area of 4000 allows up to 4004 before this
            // throws.
            if (BaseShape.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return BaseShape;
        }

        protected override List<StressPoint> GetStressPoints()
        {
            List<StressPoint> stressPoints = new List<StressPoint>();

            foreach (StressPoint stressPoint in BaseSection.StressPoints)
            {
                // Each point is shifted by eNz in Y and eNy in Z and keeps its own thickness,
                // sectorial, static-moment and torsion data, but takes this section's A, Iy and
                // Iz; the order follows the base list.
                stressPoints.Add(new StressPoint(
                    stressPoint.Y + eNz,
                    stressPoint.Z + eNy,
                    stressPoint.t,
                    stressPoint.Omega,
                    A, Iy, Iz, stressPoint.It, stressPoint.IOmega, stressPoint.Sy, stressPoint.Sz, stressPoint.SOmega, stressPoint.TauMxTCalculator));
            }

            return stressPoints;
        }


        protected override List<ISubPanel> GetSubPanels()
        {
            // The endpoints are taken from the base section's own sub-panels, not from this
            // section's shifted stress points, while the thickness is the wall thickness t.
            ISubPanel top = new InternalPart(WeldedRectangularHollowSection.t, ((InternalPart)WeldedRectangularHollowSection.SubPanels[0]).StressPoint1, ((InternalPart)WeldedRectangularHollowSection.SubPanels[0]).StressPoint2);
            ISubPanel left = new InternalPart(WeldedRectangularHollowSection.t, ((InternalPart)WeldedRectangularHollowSection.SubPanels[1]).StressPoint1, ((InternalPart)WeldedRectangularHollowSection.SubPanels[1]).StressPoint2);
            ISubPanel right = new InternalPart(WeldedRectangularHollowSection.t, ((InternalPart)WeldedRectangularHollowSection.SubPanels[2]).StressPoint1, ((InternalPart)WeldedRectangularHollowSection.SubPanels[2]).StressPoint2);
            ISubPanel bottom = new InternalPart(WeldedRectangularHollowSection.t, ((InternalPart)WeldedRectangularHollowSection.SubPanels[3]).StressPoint1, ((InternalPart)WeldedRectangularHollowSection.SubPanels[3]).StressPoint2);

            // The returned order (top, left, right, bottom) matches the indices the constructor
            // reads.
            return new() { top, left, right, bottom };
        }

        protected override bool GeometryIsValid()
        {
            // An invalid gross section makes the effective one invalid regardless of the widths.
            if (!BaseSection.IsGeometryValid) { return false; }

            // Rounding to 10 decimals lets tiny negative noise count as zero.
            if (Math.Round(bLeft_Top, 10) < 0
                || Math.Round(bRight_Top, 10) < 0
                || Math.Round(bTop_Right, 10) < 0
                || Math.Round(bBottom_Right, 10) < 0
                || Math.Round(bLeft_Bottom, 10) < 0
                || Math.Round(bRight_Bottom, 10) < 0
                || Math.Round(bTop_Left, 10) < 0
                || Math.Round(bBottom_Left, 10) < 0)
            {
                return false;
            }

            // These are the flat widths between the corner faces that each pair of effective
            // widths must not exceed.
            double horizontalWidth = Math.Round(WeldedRectangularHollowSection.b - 2 * WeldedRectangularHollowSection.t, 10);
            double verticalWidth = Math.Round(WeldedRectangularHollowSection.h - 2 * WeldedRectangularHollowSection.t, 10);

            // Both sides are rounded to 10 decimals, so a pair that overshoots only by rounding
            // noise still counts as valid.
            if (Math.Round(bLeft_Top + bRight_Top, 10) > horizontalWidth
                || Math.Round(bTop_Right + bBottom_Right, 10) > verticalWidth
                || Math.Round(bLeft_Bottom + bRight_Bottom, 10) > horizontalWidth
                || Math.Round(bTop_Left + bBottom_Left, 10) > verticalWidth)
            { return false; }

            return true;
        }

    }
}
