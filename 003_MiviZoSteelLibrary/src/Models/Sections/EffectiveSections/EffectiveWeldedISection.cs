/*
 * Builds the effective cross-section of a welded I-section by cutting rectangular holes into the
 * gross shape wherever the effective widths of its four flange outstands or its web leave part of
 * a plate unused. The constructor reads those widths from the supplied effective sub-panels. It
 * matches them to the base section's sub-panels at indices 0 to 4 and falls back to a fully
 * effective plate when no match is found. GetShape turns the widths into holes, recentres the
 * shape on its new centroid and checks that the area has not grown. GetStressPoints re-expresses
 * the base stress points with this section's properties, and GetSubPanels rebuilds the five plates
 * from those points.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    /// <summary>
    /// Holds ten effective widths, two per plate, each measured inward from one end of that plate;
    /// whatever lies between the two widths is treated as ineffective.
    /// </summary>
    public class EffectiveWeldedISection : EffectiveSection
    {
        //Inputs
        public EffectiveWeldedISection(WeldedISection section, List<IEffectiveSubPanel> effectiveSubPanels)
            : base(section)
        {
            // Every supplied effective sub-panel must wrap one of this section's own sub-panels,
            // otherwise construction fails. An empty list passes, because TrueForAll is true on no
            // items, and it leaves all five plates fully effective.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }

            // Find returns null when nothing wraps sub-panel 0, and a null or a panel of another
            // type fails the pattern, so the else branch runs. For this left outstand, a2 becomes
            // the width at the free left edge and a1 the width next to the web.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveOutstandFlange leftTopFlange)
            {
                bLeft_LeftTopFlange = leftTopFlange.a2;
                bRight_LeftTopFlange = leftTopFlange.a1;
            }
            else
            {
                // With no reduction, the length c is split evenly so the two widths add up to all
                // of c; the cast throws if sub-panel 0 is not an OutstandFlange.
                bLeft_LeftTopFlange = ((OutstandFlange)section.SubPanels[0]).c / 2;
                bRight_LeftTopFlange = ((OutstandFlange)section.SubPanels[0]).c / 2;
            }

            // Sub-panel 1 is the right top outstand; here a1 is the width at the web side and a2
            // the width at the free right edge, the mirror of the left outstand.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveOutstandFlange rightTopFlange)
            {
                bLeft_RightTopFlange = rightTopFlange.a1;
                bRight_RightTopFlange = rightTopFlange.a2;
            }
            else
            {
                bLeft_RightTopFlange = ((OutstandFlange)section.SubPanels[1]).c / 2;
                bRight_RightTopFlange = ((OutstandFlange)section.SubPanels[1]).c / 2;
            }

            // Sub-panel 2 is the left bottom outstand, mapped like the left top one: a2 at the
            // free edge, a1 at the web.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) is EffectiveOutstandFlange leftBottomFlange)
            {
                bLeft_LeftBottomFlange = leftBottomFlange.a2;
                bRight_LeftBottomFlange = leftBottomFlange.a1;
            }
            else
            {
                bLeft_LeftBottomFlange = ((OutstandFlange)section.SubPanels[2]).c / 2;
                bRight_LeftBottomFlange = ((OutstandFlange)section.SubPanels[2]).c / 2;
            }

            // Sub-panel 3 is the right bottom outstand, mapped like the right top one: a1 at the
            // web, a2 at the free edge.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[3]) is EffectiveOutstandFlange rightBottomFlange)
            {
                bLeft_RightBottomFlange = rightBottomFlange.a1;
                bRight_RightBottomFlange = rightBottomFlange.a2;
            }
            else
            {
                bLeft_RightBottomFlange = ((OutstandFlange)section.SubPanels[3]).c / 2;
                bRight_RightBottomFlange = ((OutstandFlange)section.SubPanels[3]).c / 2;
            }

            // Sub-panel 4 is the web; a1 is kept above the bottom flange and a2 below the top
            // flange.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[4]) is EffectiveInternalPart internalPart)
            {
                bTop_web = internalPart.a2;
                bBottom_web = internalPart.a1;
            }
            else
            {
                bTop_web = ((InternalPart)section.SubPanels[4]).c / 2;
                bBottom_web = ((InternalPart)section.SubPanels[4]).c / 2;
            }
        }

        //Properties
        public WeldedISection WeldedISection
        {
            // as yields null if BaseSection is another type; the constructor only ever passes a
            // WeldedISection to the base.
            get => BaseSection as WeldedISection;
        }

        public double bLeft_LeftTopFlange { get; }
        public double bRight_LeftTopFlange { get; }
        public double bLeft_RightTopFlange { get; }
        public double bRight_RightTopFlange { get; }
        public double bLeft_LeftBottomFlange { get; }
        public double bRight_LeftBottomFlange { get; }
        public double bLeft_RightBottomFlange { get; }
        public double bRight_RightBottomFlange { get; }
        public double bTop_web { get; }
        public double bBottom_web { get; }



        //Overrides
        protected override Shape GetShape()
        {
            // Gross dimensions as the formulas below use them: (b - tw) / 2 is one flange outstand
            // and h - 2·tf is the clear web depth between the flanges.
            double b = WeldedISection.b;
            double tw = WeldedISection.tw;
            double tf = WeldedISection.tf;
            double h = WeldedISection.h;

            // NaN is rejected explicitly because every comparison with NaN is false, so a NaN
            // width would pass the hole tests below unseen.
            if ((bLeft_LeftTopFlange < 0) || double.IsNaN(bLeft_LeftTopFlange)) { throw new ArgumentException($"{bLeft_LeftTopFlange} is not a valid input for {nameof(bLeft_LeftTopFlange)}", nameof(bLeft_LeftTopFlange)); }
            if ((bRight_LeftTopFlange < 0) || double.IsNaN(bRight_LeftTopFlange)) { throw new ArgumentException($"{bRight_LeftTopFlange} is not a valid input for {nameof(bRight_LeftTopFlange)}", nameof(bRight_LeftTopFlange)); }
            if ((bLeft_RightTopFlange < 0) || double.IsNaN(bLeft_RightTopFlange)) { throw new ArgumentException($"{bLeft_RightTopFlange} is not a valid input for {nameof(bLeft_RightTopFlange)}", nameof(bLeft_RightTopFlange)); }
            if ((bRight_RightTopFlange < 0) || double.IsNaN(bRight_RightTopFlange)) { throw new ArgumentException($"{bRight_RightTopFlange} is not a valid input for {nameof(bRight_RightTopFlange)}", nameof(bRight_RightTopFlange)); }
            if ((bLeft_LeftBottomFlange < 0) || double.IsNaN(bLeft_LeftBottomFlange)) { throw new ArgumentException($"{bLeft_LeftBottomFlange} is not a valid input for {nameof(bLeft_LeftBottomFlange)}", nameof(bLeft_LeftBottomFlange)); }
            if ((bRight_LeftBottomFlange < 0) || double.IsNaN(bRight_LeftBottomFlange)) { throw new ArgumentException($"{bRight_LeftBottomFlange} is not a valid input for {nameof(bRight_LeftBottomFlange)}", nameof(bRight_LeftBottomFlange)); }
            if ((bLeft_RightBottomFlange < 0) || double.IsNaN(bLeft_RightBottomFlange)) { throw new ArgumentException($"{bLeft_RightBottomFlange} is not a valid input for {nameof(bLeft_RightBottomFlange)}", nameof(bLeft_RightBottomFlange)); }
            if ((bRight_RightBottomFlange < 0) || double.IsNaN(bRight_RightBottomFlange)) { throw new ArgumentException($"{bRight_RightBottomFlange} is not a valid input for {nameof(bRight_RightBottomFlange)}", nameof(bRight_RightBottomFlange)); }
            if ((bTop_web < 0) || double.IsNaN(bTop_web)) { throw new ArgumentException($"{bTop_web} is not a valid input for {nameof(bTop_web)}", nameof(bTop_web)); }
            if ((bBottom_web < 0) || double.IsNaN(bBottom_web)) { throw new ArgumentException($"{bBottom_web} is not a valid input for {nameof(bBottom_web)}", nameof(bBottom_web)); }

            // A new WeldedISection with an empty name is built only to get a fresh gross shape, so
            // the holes go into that shape and not into the base section's own Shape.
            Shape BaseShape = new WeldedISection(h, b, tw, tf, "").Shape;

            // The web centreline used below is the midpoint (minY + maxY) / 2 of these bounds.
            double maxZ = BaseShape.MaxZ();
            double minZ = BaseShape.MinZ();
            double maxY = BaseShape.MaxY();
            double minY = BaseShape.MinY();

            List<Shape> holes = new List<Shape>();

            // Both sides are rounded to 6 decimals so floating-point noise cannot cut a sliver
            // hole. Example: b = 200 and tw = 10 give an outstand of 95. With bLeft = 30, bRight =
            // 40 and minY = -100, the hole runs from y = -70 to y = 0 - 5 - 40 = -45, a 25-wide
            // gap through the top flange thickness.
            if (Math.Round(bRight_LeftTopFlange + bLeft_LeftTopFlange, 6) < Math.Round((b - tw) / 2, 6))
            {
                double hy1 = minY + bLeft_LeftTopFlange;
                double hz1 = maxZ - tf;
                double hy2 = (minY + maxY) / 2 - tw / 2 - bRight_LeftTopFlange;
                double hz2 = maxZ;

                Shape hole_LeftTopFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_LeftTopFlange);
            }

            // Mirror of the left case: the hole starts bLeft past the right web face and stops
            // bRight short of maxY.
            if (Math.Round(bRight_RightTopFlange + bLeft_RightTopFlange, 6) < Math.Round((b - tw) / 2, 6))
            {
                double hy1 = (minY + maxY) / 2 + tw / 2 + bLeft_RightTopFlange;
                double hz1 = maxZ - tf;
                double hy2 = maxY - bRight_RightTopFlange;
                double hz2 = maxZ;

                Shape hole_RightTopFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_RightTopFlange);
            }

            // Same widths as the top flange case, but the hole spans z from minZ up to minZ + tf.
            if (Math.Round(bRight_LeftBottomFlange + bLeft_LeftBottomFlange, 6) < Math.Round((b - tw) / 2, 6))
            {
                double hy1 = minY + bLeft_LeftBottomFlange;
                double hz1 = minZ;
                double hy2 = (minY + maxY) / 2 - tw / 2 - bRight_LeftBottomFlange;
                double hz2 = minZ + tf;

                Shape hole_LeftBottomFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_LeftBottomFlange);
            }

            if (Math.Round(bRight_RightBottomFlange + bLeft_RightBottomFlange, 6) < Math.Round((b - tw) / 2, 6))
            {
                double hy1 = (minY + maxY) / 2 + tw / 2 + bLeft_RightBottomFlange;
                double hz1 = minZ;
                double hy2 = maxY - bRight_RightBottomFlange;
                double hz2 = minZ + tf;

                Shape hole_RightBottomFlange = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_RightBottomFlange);
            }

            // Example: h = 400 and tf = 15 give a clear depth of 370. With bBottom = 100 and bTop
            // = 120, the hole runs from minZ + 115 to maxZ - 135, which is 150 tall and exactly tw
            // wide.
            if (Math.Round(bTop_web + bBottom_web, 6) < Math.Round(h - tf * 2, 6))
            {
                double hy1 = (minY + maxY) / 2 - tw / 2;
                double hz1 = minZ + tf + bBottom_web;
                double hy2 = (minY + maxY) / 2 + tw / 2;
                double hz2 = maxZ - tf - bTop_web;

                Shape hole_web = GetRectangularHole(hy1, hz1, hy2, hz2);

                holes.Add(hole_web);
            }

            // The holes are attached as sub-shapes of the gross outline rather than by redrawing
            // the outline.
            BaseShape.SubShapes.AddRange(holes);

            // Recentring has to follow the hole insertion so that the origin lands on the centroid
            // of the reduced section, which eNy and eNz in GetStressPoints are measured against.
            BaseShape.MoveCenterToCentroid();

            // There is a 0.1 % tolerance for rounding. Example: a gross area of 5000 allows up to
            // 5005 before this throws.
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
                // Each base point is shifted by eNz in Y and by eNy in Z. It keeps its thickness,
                // sectorial and static-moment values and torsion calculator, but takes this
                // section's A, Iy and Iz. Order and count match the base list, which GetSubPanels
                // relies on for its indices.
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
            // The indices select points from this section's stress-point list, which follows the
            // base order; each outstand gets its two end points and the web gets points 11 and 10.
            ISubPanel leftTopFlange = new OutstandFlange(WeldedISection.tf, StressPoints[1], StressPoints[0]);
            ISubPanel rightTopFlange = new OutstandFlange(WeldedISection.tf, StressPoints[3], StressPoints[4]);
            ISubPanel web = new InternalPart(WeldedISection.tw, StressPoints[11], StressPoints[10]);
            ISubPanel leftBottomFlange = new OutstandFlange(WeldedISection.tf, StressPoints[6], StressPoints[5]);
            ISubPanel rightBottomFlange = new OutstandFlange(WeldedISection.tf, StressPoints[8], StressPoints[9]);


            // The order here, left top, right top, left bottom, right bottom, then web, matches
            // the indices 0 to 4 that the constructor reads, even though the web is built third.
            return new() { leftTopFlange, rightTopFlange, leftBottomFlange, rightBottomFlange, web };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid) { return false; }

            // Rounding to 10 decimals lets tiny negative noise such as -1e-12 count as zero
            // instead of failing the check.
            if (Math.Round(bLeft_LeftTopFlange, 10) < 0
                || Math.Round(bRight_LeftTopFlange, 10) < 0
                || Math.Round(bLeft_RightTopFlange, 10) < 0
                || Math.Round(bRight_RightTopFlange, 10) < 0
                || Math.Round(bLeft_LeftBottomFlange, 10) < 0
                || Math.Round(bRight_LeftBottomFlange, 10) < 0
                || Math.Round(bLeft_RightBottomFlange, 10) < 0
                || Math.Round(bRight_RightBottomFlange, 10) < 0
                || Math.Round(bBottom_web, 10) < 0
                || Math.Round(bTop_web, 10) < 0)
            {
                return false;
            }

            double maxFlangeOut = Math.Round((WeldedISection.b - WeldedISection.tw) / 2, 10);
            double maxWebIn = Math.Round(WeldedISection.h - WeldedISection.tf * 2, 10);

            // A pair may exceed its plate's limit by at most 1e-10; a wider effective zone than
            // the plate itself makes the geometry invalid.
            if (bLeft_LeftTopFlange + bRight_LeftTopFlange - maxFlangeOut > 1e-10
                || bLeft_RightTopFlange + bRight_RightTopFlange - maxFlangeOut > 1e-10
                || bLeft_LeftBottomFlange + bRight_LeftBottomFlange - maxFlangeOut > 1e-10
                || bLeft_RightBottomFlange + bRight_RightBottomFlange - maxFlangeOut > 1e-10
                || bBottom_web + bTop_web - maxWebIn > 1e-10)
            { return false; }

            return true;
        }
    }


}
