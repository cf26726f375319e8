/*
 * Builds the effective cross-section of a cold-formed parallel-flange channel from effective
 * widths on both flanges and the web. The constructor takes two widths per panel from the matching
 * EffectiveOutstandFlange for sub-panels 0 and 1 or EffectiveInternalPart for sub-panel 2, and
 * otherwise splits the gross length c evenly. GetShape builds a gross channel, cuts a rectangular
 * hole into each panel whose widths leave an ineffective zone, re-centres on the new centroid and
 * checks the area against the gross section. The remaining overrides rebuild stress points and
 * sub-panels against the effective properties and check the widths against the panel lengths.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveColdFormedParallelFlangeChannel : EffectiveSection
    {
        public EffectiveColdFormedParallelFlangeChannel(ColdFormedParallelFlangeChannel section, List<IEffectiveSubPanel> effectiveSubPanels)
            : base(section)
        {
            // Effective panels that wrap sub-panels not on this section throw; an empty list
            // passes and every panel keeps its even split.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            { throw new Exception("Subpanels are not on the section"); }

            // Sub-panel 0 gives the top flange widths, a1 to the left and a2 to the right; a
            // missing match or another effective type yields null here and uses the fallback.
            EffectiveOutstandFlange subPanel0 = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveOutstandFlange;
            if (subPanel0 != null)
            {
                bLeft_TopFlange = subPanel0.a1;
                bRight_TopFlange = subPanel0.a2;
            }
            else
            {
                // Splitting c evenly makes the two widths add up to the full gross length.
                bLeft_TopFlange = ((OutstandFlange)section.SubPanels[0]).c / 2;
                bRight_TopFlange = ((OutstandFlange)section.SubPanels[0]).c / 2;
            }

            // Sub-panel 1 gives the bottom flange widths with the same left and right mapping.
            EffectiveOutstandFlange subPanel1 = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
            if (subPanel1 != null)
            {
                bLeft_BottomFlange = subPanel1.a1;
                bRight_BottomFlange = subPanel1.a2;
            }
            else
            {
                bLeft_BottomFlange = ((OutstandFlange)section.SubPanels[1]).c / 2;
                bRight_BottomFlange = ((OutstandFlange)section.SubPanels[1]).c / 2;
            }

            // The web reads an EffectiveInternalPart, taking a2 as the top width and a1 as the
            // bottom width.
            EffectiveInternalPart subPanel2 = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) as EffectiveInternalPart;
            if (subPanel2 != null)
            {
                bTop_web = subPanel2.a2;
                bBottom_web = subPanel2.a1;
            }
            else
            {
                bTop_web = ((InternalPart)section.SubPanels[2]).c / 2;
                bBottom_web = ((InternalPart)section.SubPanels[2]).c / 2;
            }
        }


        public ColdFormedParallelFlangeChannel ColdFormedParallelFlangeChannel
        {
            get
            {
                // The as-cast yields null rather than throwing when the base section is of another
                // type.
                return BaseSection as ColdFormedParallelFlangeChannel;
            }
        }

        public double bLeft_TopFlange { get; }

        public double bRight_TopFlange { get; }

        public double bLeft_BottomFlange { get; }

        public double bRight_BottomFlange { get; }

        public double bTop_web { get; }

        public double bBottom_web { get; }

        protected override Shape GetShape()
        {
            double h = ColdFormedParallelFlangeChannel.h;
            double b = ColdFormedParallelFlangeChannel.b;
            double t = ColdFormedParallelFlangeChannel.t;
            double ri = ColdFormedParallelFlangeChannel.ri;
            double ro = ColdFormedParallelFlangeChannel.ro;
            // Negative or NaN widths throw before any geometry is built.
            if (bLeft_TopFlange < 0 || double.IsNaN(bLeft_TopFlange)) { throw new ArgumentException($"{bLeft_TopFlange} is not a valid input for {nameof(bLeft_TopFlange)}", nameof(bLeft_TopFlange)); }
            if (bRight_TopFlange < 0 || double.IsNaN(bRight_TopFlange)) { throw new ArgumentException($"{bRight_TopFlange} is not a valid input for {nameof(bRight_TopFlange)}", nameof(bRight_TopFlange)); }
            if (bLeft_BottomFlange < 0 || double.IsNaN(bLeft_BottomFlange)) { throw new ArgumentException($"{bLeft_BottomFlange} is not a valid input for {nameof(bLeft_BottomFlange)}", nameof(bLeft_BottomFlange)); }
            if (bRight_BottomFlange < 0 || double.IsNaN(bRight_BottomFlange)) { throw new ArgumentException($"{bRight_BottomFlange} is not a valid input for {nameof(bRight_BottomFlange)}", nameof(bRight_BottomFlange)); }
            if (bTop_web < 0 || double.IsNaN(bTop_web)) { throw new ArgumentException($"{bTop_web} is not a valid input for {nameof(bTop_web)}", nameof(bTop_web)); }
            if (bBottom_web < 0 || double.IsNaN(bBottom_web)) { throw new ArgumentException($"{bBottom_web} is not a valid input for {nameof(bBottom_web)}", nameof(bBottom_web)); }

            // Only h, b, t and ri go into the fresh gross channel; ro is used just for the hole
            // thresholds and positions.
            Shape r = new ColdFormedParallelFlangeChannel(h, b, t, ri, "").Shape;
            double zMax = r.MaxZ();
            double zMin = r.MinZ();
            double yMax = r.MaxY();
            double yMin = r.MinY();

            List<Shape> holes = new List<Shape>();

            // A flange hole is cut only when the rounded width sum falls short of b − t − ro.
            // Example: b = 60, t = 2, ro = 4 gives 54; widths 20 and 15 sum to 35, so the hole
            // starts at yMin + 4 + 20 and stops 15 short of yMax.
            if (Math.Round(bLeft_TopFlange + bRight_TopFlange, 6) < Math.Round(b - t - ro, 6))
            {
                double zMinT = yMin + ro + bLeft_TopFlange;
                double yMinT = zMax - t;
                double zMaxT = yMax - bRight_TopFlange;
                double yMaxT = zMax;
                Shape holeTop = GetRectangularHole(zMinT, yMinT, zMaxT, yMaxT);
                holes.Add(holeTop);
            }

            // The bottom flange uses the same width test and horizontal bounds, placed in the band
            // from zMin to zMin + t.
            if (Math.Round(bLeft_BottomFlange + bRight_BottomFlange, 6) < Math.Round(b - t - ro, 6))
            {
                double zMinB = yMin + ro + bLeft_BottomFlange;
                double yMinB = zMin;
                double zMaxB = yMax - bRight_BottomFlange;
                double yMaxB = zMin + t;
                Shape holeBottom = GetRectangularHole(zMinB, yMinB, zMaxB, yMaxB);
                holes.Add(holeBottom);
            }

            // The web hole is tested against h − 2·ro and leaves ro + bBottom_web above zMin and
            // ro + bTop_web below zMax, spanning the wall from yMin to yMin + t.
            if (Math.Round(bTop_web + bBottom_web, 6) < Math.Round(h - (2 * ro), 6))
            {
                double zMinW = yMin;
                double yMinW = zMin + ro + bBottom_web;
                double zMaxW = yMin + t;
                double yMaxW = zMax - ro - bTop_web;
                Shape holeTop = GetRectangularHole(zMinW, yMinW, zMaxW, yMaxW);
                holes.Add(holeTop);
            }

            r.SubShapes.AddRange(holes);
            // Re-centring after the holes are added makes coordinates relative to the effective
            // centroid rather than the gross one.
            r.MoveCenterToCentroid();

            // The 0.1 % margin absorbs rounding in the area sums; an effective area above that
            // throws.
            if (r.A() > BaseSection.A*1.001)
            { throw new Exception("Area of the effective section is greater than the area of the gross section"); }

            return r;
        }

        protected override List<StressPoint> GetStressPoints()
        {
            List<StressPoint> r = new List<StressPoint>();
            // Each base stress point is shifted by eNz and eNy and paired with the effective A, Iy
            // and Iz, while t, Omega, It, IOmega, the first moments and the shear calculator are
            // taken from the gross point.
            foreach (StressPoint stressPoint in BaseSection.StressPoints)
            {
                r.Add(new StressPoint(stressPoint.Y + eNz, stressPoint.Z + eNy,
                    stressPoint.t,
                    stressPoint.Omega,
                    A, Iy, Iz, stressPoint.It, stressPoint.IOmega,
                    stressPoint.Sy, stressPoint.Sz, stressPoint.SOmega, stressPoint.TauMxTCalculator));
            }
            return r;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // New sub-panel objects are built from the base section's sub-panels 0, 1 and 2; the
            // casts throw if these are not two OutstandFlange parts followed by an InternalPart.
            ISubPanel outstand1 = new OutstandFlange(ColdFormedParallelFlangeChannel.t, ((OutstandFlange)ColdFormedParallelFlangeChannel.SubPanels[0]).StressPoint1, ((OutstandFlange)ColdFormedParallelFlangeChannel.SubPanels[0]).StressPoint2);
            ISubPanel outstand2 = new OutstandFlange(ColdFormedParallelFlangeChannel.t, ((OutstandFlange)ColdFormedParallelFlangeChannel.SubPanels[1]).StressPoint1, ((OutstandFlange)ColdFormedParallelFlangeChannel.SubPanels[1]).StressPoint2);
            ISubPanel internalPart = new InternalPart(ColdFormedParallelFlangeChannel.t, ((InternalPart)ColdFormedParallelFlangeChannel.SubPanels[2]).StressPoint1, ((InternalPart)ColdFormedParallelFlangeChannel.SubPanels[2]).StressPoint2);
            return new List<ISubPanel>() { outstand1, outstand2, internalPart };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid) { return false; }
            // Rounding to ten places lets tiny negative values from float error count as zero.
            if (Math.Round(bLeft_TopFlange, 10) < 0 || Math.Round(bRight_TopFlange, 10) < 0 ||
                Math.Round(bLeft_BottomFlange, 10) < 0 || Math.Round(bRight_BottomFlange, 10) < 0 ||
                Math.Round(bBottom_web, 10) < 0 || Math.Round(bTop_web, 10) < 0)
            { return false; }

            // Both flanges are checked against b − ro and the web against h − 2·ro; any width sum
            // above its limit makes the geometry invalid.
            double maxSumTopFlange = Math.Round(ColdFormedParallelFlangeChannel.b - ColdFormedParallelFlangeChannel.ro , 10);
            double maxSumWeb = Math.Round(ColdFormedParallelFlangeChannel.h - (ColdFormedParallelFlangeChannel.ro * 2), 10);

            if (Math.Round(bLeft_TopFlange + bRight_TopFlange, 10) > maxSumTopFlange ||
                Math.Round(bLeft_BottomFlange + bRight_BottomFlange, 10) > maxSumTopFlange ||
                Math.Round(bBottom_web + bTop_web, 10) > maxSumWeb)
            { return false; }

            return true;
        }
    }
}
