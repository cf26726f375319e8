/*
 * Builds an effective cross-section for a parallel-flange hot-rolled channel by cutting
 * rectangular holes into the gross shape wherever a web or flange is not fully effective. The
 * constructor takes effective widths from the effective subpanels matched by index (0 web, 1 top
 * flange, 2 bottom flange). If none is given, it splits each panel's c in half. GetShape rebuilds
 * the gross channel from the base dimensions, adds hole sub-shapes and recentres it on the
 * centroid. GetStressPoints moves the base points by eNz and eNy and pairs them with the effective
 * A, Iy and Iz.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveHotRolledParallelFlangeChannel : EffectiveSection
    {
        public EffectiveHotRolledParallelFlangeChannel(HotRolledParallelFlangeChannel section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            // Every given effective subpanel must reference a subpanel of this section or
            // construction throws; an empty list passes and every width falls back to c / 2.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }
            // The web match must be an EffectiveInternalPart: a2 becomes the top part and a1 the
            // bottom part; any other type, or no match, takes the fallback.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveInternalPart internalPart)
            {
                bTop_web = internalPart.a2;
                bBottom_web = internalPart.a1;
            }
            else
            {
                // With no effective web, each side gets half of c, so the two parts sum to c.
                bTop_web = (section.SubPanels[0] as InternalPart).c / 2;
                bBottom_web = (section.SubPanels[0] as InternalPart).c / 2;
            }
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveOutstandFlange topFlange)
            {
                // For flanges a1 maps to the left part and a2 to the right part.
                bLeft_TopFlange = topFlange.a1;
                bRight_TopFlange = topFlange.a2;
            }
            else
            {
                bLeft_TopFlange = (section.SubPanels[1] as OutstandFlange).c / 2;
                bRight_TopFlange = (section.SubPanels[1] as OutstandFlange).c / 2;
            }

            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) is EffectiveOutstandFlange bottomFlange)
            {
                bLeft_BottomFlange = bottomFlange.a1;
                bRight_BottomFlange = bottomFlange.a2;
            }
            else
            {
                bLeft_BottomFlange = (section.SubPanels[2] as OutstandFlange).c / 2;
                bRight_BottomFlange = (section.SubPanels[2] as OutstandFlange).c / 2;
            }
        }

        /// <summary>
        /// Typed view of BaseSection that throws if the base is not a parallel-flange channel;
        /// GetShape, GetSubPanels and GeometryIsValid all read dimensions through it.
        /// </summary>
        public HotRolledParallelFlangeChannel HotRolledParallelFlangeChannel
        {
            get
            {
                if (BaseSection is HotRolledParallelFlangeChannel section)
                {
                    return section;
                }
                else
                {
                    throw new Exception("Invalid base section type");
                }
            }
        }
        /// <summary>
        /// The six effective widths are fixed at construction and use the same length units as b,
        /// h, tw, tf and r1.
        /// </summary>
        public double bLeft_TopFlange { get; }
        public double bRight_TopFlange { get; }
        public double bLeft_BottomFlange { get; }
        public double bRight_BottomFlange { get; }
        public double bTop_web { get; }
        public double bBottom_web { get; }

        protected override Shape GetShape()
        {
            double width = HotRolledParallelFlangeChannel.b;
            double webThickness = HotRolledParallelFlangeChannel.tw;
            double flangeThickness = HotRolledParallelFlangeChannel.tf;
            double r1 = HotRolledParallelFlangeChannel.r1;
            double r2 = HotRolledParallelFlangeChannel.r2;
            double height = HotRolledParallelFlangeChannel.h;
            // Negative or NaN widths are rejected before any geometry is built.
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
            // A new channel is built from the base dimensions with an empty name, so the hole
            // sub-shapes go onto this new shape rather than the base section's.
            Shape hotRolledChannelSection = new HotRolledParallelFlangeChannel(height, width, webThickness, flangeThickness, r1, r2, "").Shape;
            double maxz = hotRolledChannelSection.MaxZ();
            double minz = hotRolledChannelSection.MinZ();
            double maxy = hotRolledChannelSection.MaxY();
            double miny = hotRolledChannelSection.MinY();
            List<Shape> holeShapes = [];
            // The clear flange width is b - tw - r1, e.g. 100 - 6 - 10 = 84. If left 30 + right 40
            // = 70 < 84, a hole spans y from miny + 46 to maxy - 40. Rounding to 6 places stops a
            // sliver hole when the sum equals the clear width up to floating noise.
            if (Math.Round(bRight_TopFlange + bLeft_TopFlange,6) < Math.Round(width - webThickness - r1,6))
            {
                // The top flange hole covers the full flange thickness, z from maxz - tf to maxz.
                Shape topFlangeHole = GetRectangularHole(miny + r1 + webThickness + bLeft_TopFlange, maxz - flangeThickness, maxy - bRight_TopFlange, maxz);
                holeShapes.Add(topFlangeHole);
            }
            if (Math.Round(bRight_BottomFlange + bLeft_BottomFlange,6) < Math.Round(width - webThickness - r1,6))
            {
                // The bottom flange hole covers z from minz to minz + tf and uses the same y
                // limits as the top hole.
                Shape bottomFlangeHole = GetRectangularHole(miny + r1 + webThickness + bLeft_BottomFlange, minz, maxy - bRight_BottomFlange, minz + flangeThickness);
                holeShapes.Add(bottomFlangeHole);
            }
            // The clear web height is h - 2tf - 2r1, e.g. 200 - 20 - 20 = 160. With bottom 60 and
            // top 50 (sum 110), the hole runs 50 high, from minz + 80 to maxz - 80.
            if (Math.Round(bTop_web + bBottom_web,6) < Math.Round(height - r1 * 2 - flangeThickness * 2,6))
            {
                // The web hole lies between miny and miny + tw, so the web sits on the min-y side
                // of the shape.
                Shape webHole = GetRectangularHole(miny, minz + flangeThickness + r1 + bBottom_web, miny + webThickness, maxz - flangeThickness - r1 - bTop_web);
                holeShapes.Add(webHole);
            }
            hotRolledChannelSection.SubShapes.AddRange(holeShapes);
            // Recentring comes after the holes are added, so the centroid reflects the removed
            // material.
            hotRolledChannelSection.MoveCenterToCentroid();

            // A 0.1% tolerance on the gross area absorbs rounding in the shape's area before the
            // check fails.
            if (hotRolledChannelSection.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }
            return hotRolledChannelSection;
        }

        protected override List<StressPoint> GetStressPoints()
        {
            List<StressPoint> stressPoints = [];
            foreach (StressPoint stressPoint in BaseSection.StressPoints)
            {
                // Y is shifted by eNz and Z by eNy. A, Iy and Iz come from this effective section,
                // while t, Omega, It, IOmega, Sy, Sz and SOmega are carried over from the base
                // point.
                stressPoints.Add(
                        new StressPoint(stressPoint.Y + eNz,
                        stressPoint.Z + eNy,
                        stressPoint.t,
                        stressPoint.Omega,
                        A,
                        Iy,
                        Iz,
                        stressPoint.It,
                        stressPoint.IOmega,
                        stressPoint.Sy,
                        stressPoint.Sz,
                        stressPoint.SOmega,
                        stressPoint.TauMxTCalculator
                    ));
            }
            return stressPoints;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // The stress-point indices fix each panel's end points. The returned order, web then
            // top then bottom flange, is the order the constructor expects in section.SubPanels.
            InternalPart internalPart = new(HotRolledParallelFlangeChannel.tw, StressPoints[9], StressPoints[8]);
            OutstandFlange topOutstandingFlange = new(HotRolledParallelFlangeChannel.tf, StressPoints[2], StressPoints[0]);
            OutstandFlange bottomOutstandingFlange = new(HotRolledParallelFlangeChannel.tf, StressPoints[5], StressPoints[7]);

            return [internalPart, topOutstandingFlange, bottomOutstandingFlange];
        }

        protected override bool GeometryIsValid()
        {
            // Rounding to 10 places lets tiny negatives such as -1e-12 count as zero here.
            if (!BaseSection.IsGeometryValid) return false;
            if (Math.Round(bLeft_TopFlange,10) < 0 ||
                Math.Round(bRight_TopFlange,10) < 0 ||
                Math.Round(bLeft_BottomFlange,10) < 0 ||
                Math.Round(bRight_BottomFlange,10) < 0 ||
                Math.Round(bBottom_web,10) < 0 ||
                Math.Round(bTop_web,10) < 0) return false;
            // These limits match the clear widths GetShape uses to decide whether a hole is cut.
            var maxWidth = Math.Round(HotRolledParallelFlangeChannel.b - HotRolledParallelFlangeChannel.tw - HotRolledParallelFlangeChannel.r1,10);
            var maxWebHeight = Math.Round(HotRolledParallelFlangeChannel.h - HotRolledParallelFlangeChannel.tf * 2 - 2 * HotRolledParallelFlangeChannel.r1,10);
            if ((Math.Round(bLeft_TopFlange + bRight_TopFlange,10) > maxWidth) ||
                (Math.Round(bLeft_BottomFlange + bRight_BottomFlange,10) > maxWidth) ||
                (Math.Round(bBottom_web + bTop_web,10) > maxWebHeight)) return false;
            return true;
        }
    }
}
