/*
 * Builds the effective cross-section of a cold-formed angle from the effective widths of its two
 * outstand legs. The constructor reads two widths per leg from the matching
 * EffectiveOutstandFlange, or splits the gross leg length evenly when there is none. GetShape then
 * cuts a rectangular hole into each leg whose widths leave an ineffective zone, re-centres the
 * shape on its new centroid and checks its area. The other overrides rebuild the base section's
 * stress points and sub-panels against the effective properties and check the widths against the
 * leg lengths. Sub-panel 0 is the vertical leg and sub-panel 1 the horizontal leg.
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
    public class EffectiveColdFormedAngle : EffectiveSection
    {
        public EffectiveColdFormedAngle(ColdFormedAngle section, List<IEffectiveSubPanel> effectiveSubPanels)
            : base(section)
        {
            // Every supplied effective sub-panel must wrap one of this section's own sub-panels;
            // an empty list passes and leaves both legs at their even split.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            { throw new Exception("Subpanels are not on the section"); }

            // Find returns null when no entry wraps sub-panel 0, and the as-cast gives null for
            // any other effective type, so both cases fall back to the branch below.
            EffectiveOutstandFlange subPanel0 = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveOutstandFlange;
            if (subPanel0 != null)
            {
                bVertical_Top = subPanel0.a2;
                bVertical_Bottom = subPanel0.a1;
            }
            else
            { 
                // Without an effective panel the gross length c is split evenly, so the two widths
                // add up to c.
                bVertical_Top = ((OutstandFlange)section.SubPanels[0]).c/2; 
                bVertical_Bottom = ((OutstandFlange)section.SubPanels[0]).c / 2; 
            }


            // Sub-panel 1 follows the same rule, with a2 taken as the right width and a1 as the
            // left width.
            EffectiveOutstandFlange subPanel1 = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
            if (subPanel1 != null)
            { 
                bHoizontal_Right = subPanel1.a2; 
                bHoizontal_Left = subPanel1.a1; 
            }
            else
            { 
                bHoizontal_Right = ((OutstandFlange)section.SubPanels[1]).c / 2; 
                bHoizontal_Left = ((OutstandFlange)section.SubPanels[1]).c / 2; 
            }
        }

        public ColdFormedAngle ColdFormedAngle
        {
            get
            {
                // Throws rather than returning null when the base section is not a
                // ColdFormedAngle.
                ColdFormedAngle r = BaseSection as ColdFormedAngle;
                if (r != null) { return r; }
                throw new Exception("Invalid base section");
            }
        }


        public double bVertical_Top { get; }
        public double bVertical_Bottom { get; }
        public double bHoizontal_Right { get; }
        public double bHoizontal_Left { get; }

        protected override Shape GetShape()
        {
            double a = ColdFormedAngle.Thickness;
            double b1 = ColdFormedAngle.Width;
            double b2 = ColdFormedAngle.Depth;
            double fiv = ColdFormedAngle.InnerCornerRadius;

            // Negative or NaN widths throw before any geometry is built.
            if (bVertical_Top < 0 || double.IsNaN(bVertical_Top)) { throw new ArgumentException($"{bVertical_Top} is not a valid input for {nameof(bVertical_Top)}", nameof(bVertical_Top)); }
            if (bVertical_Bottom < 0 || double.IsNaN(bVertical_Bottom)) { throw new ArgumentException($"{bVertical_Bottom} is not a valid input for {nameof(bVertical_Bottom)}", nameof(bVertical_Bottom)); }
            if (bHoizontal_Right < 0 || double.IsNaN(bHoizontal_Right)) { throw new ArgumentException($"{bHoizontal_Right} is not a valid input for {nameof(bHoizontal_Right)}", nameof(bHoizontal_Right)); }
            if (bHoizontal_Left < 0 || double.IsNaN(bHoizontal_Left)) { throw new ArgumentException($"{bHoizontal_Left} is not a valid input for {nameof(bHoizontal_Left)}", nameof(bHoizontal_Left)); }

            // A fresh gross angle is built from the base dimensions with Depth passed before
            // Width, and the holes are later added to its sub-shapes; the extents go into the
            // local names with Z and Y swapped, as written.
            Shape r = new ColdFormedAngle(b2, b1, a, fiv, "").Shape;
            double yMax = r.MaxZ();
            double yMin = r.MinZ();
            double zMax = r.MaxY();
            double zMin = r.MinY();

            List<Shape> holes = new List<Shape>();

            // Rounding to six places stops float noise from cutting a near-zero hole when the
            // widths exactly fill the leg. Example: b2 = 100, a = 2, fiv = 3 gives 95; widths 30
            // and 40 sum to 70, so a hole is cut for the remaining 25.
            if (Math.Round(bVertical_Top + bVertical_Bottom, 6) < Math.Round(b2 - a - fiv, 6))
            {
                double minY1 = zMin;
                double maxY1 = yMax - bVertical_Top;
                double minZ1 = zMin + a;
                double maxZ1 = yMin + a + fiv + bVertical_Bottom;
                Shape holeVertical = GetRectangularHole(minY1, maxY1, minZ1, maxZ1);
                holes.Add(holeVertical);
            }

            // The horizontal leg uses the same test against b1 − a − fiv, with the hole starting a
            // + fiv + bHoizontal_Left in from zMin.
            if (Math.Round(bHoizontal_Right + bHoizontal_Left, 6) < Math.Round(b1 - a - fiv, 6))
            {
                double minY2 = zMin + a + fiv + bHoizontal_Left;
                double maxY2 = yMin;
                double minZ2 = zMax - bHoizontal_Right;
                double maxZ2 = yMin + a;
                Shape holeHorizontal = GetRectangularHole(minY2, maxY2, minZ2, maxZ2);
                holes.Add(holeHorizontal);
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
            // casts throw if these are not two OutstandFlange parts followed by an AnglePart.
            ISubPanel outstand1 = new OutstandFlange(ColdFormedAngle.Thickness, ((OutstandFlange)ColdFormedAngle.SubPanels[0]).StressPoint1, ((OutstandFlange)ColdFormedAngle.SubPanels[0]).StressPoint2);
            ISubPanel outstand2 = new OutstandFlange(ColdFormedAngle.Thickness, ((OutstandFlange)ColdFormedAngle.SubPanels[1]).StressPoint1, ((OutstandFlange)ColdFormedAngle.SubPanels[1]).StressPoint2);
            ISubPanel angle = new AnglePart(((AnglePart)ColdFormedAngle.SubPanels[2]).h, ((AnglePart)ColdFormedAngle.SubPanels[2]).b, ((AnglePart)ColdFormedAngle.SubPanels[2]).t);
            return new List<ISubPanel>() { outstand1, outstand2, angle };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid) { return false; }
            // Rounding to ten places lets tiny negative values from float error count as zero.
            if (Math.Round(bVertical_Top, 10) < 0 || Math.Round(bVertical_Bottom, 10) < 0 || Math.Round(bHoizontal_Right, 10) < 0 || Math.Round(bHoizontal_Left, 10) < 0)
            { return false; }

            double maxSumV = Math.Round(ColdFormedAngle.Depth - ColdFormedAngle.Thickness - ColdFormedAngle.InnerCornerRadius, 10);
            double maxSumH = Math.Round(ColdFormedAngle.Width - ColdFormedAngle.Thickness - ColdFormedAngle.InnerCornerRadius, 10);

            // Each leg's two widths together may not exceed that leg's length less thickness and
            // inner corner radius.
            if (Math.Round(bVertical_Top + bVertical_Bottom, 10) > maxSumV || Math.Round(bHoizontal_Right + bHoizontal_Left, 10) > maxSumH)
            { return false; }

            return true;
        }
    }
}
