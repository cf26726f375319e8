/*
 * Builds the effective cross-section of a hot rolled equal leg angle by cutting a rectangular
 * strip out of each leg whose effective widths do not cover its flat length. The constructor reads
 * the widths from the effective outstand flanges matched to the gross section's sub panels 0
 * (vertical pair) and 1 (horizontal pair), defaulting each side to half of c. GetShape regenerates
 * the gross outline, removes the ineffective middle of each leg, re-centres on the centroid and
 * checks the area. GeometryIsValid repeats the width checks against the flat length h − t − r1.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    /// <summary>
    /// The Effective Cross-section
    /// </summary>
    public class EffectiveHotRolledEqualLegAngle : EffectiveSection
    {
        /// <summary>
        /// Effective section of a hot rolled equal leg angle
        /// </summary>
        /// <param name="section">The gross section</param>
        /// <param name="effectiveSubPanels">Effective sub panels of the section - legs without one keep their full width</param>
        public EffectiveHotRolledEqualLegAngle(HotRolledEqualLegAngle section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            // Every effective panel must match one of the gross section's sub panels; an empty
            // list passes and leaves both legs fully effective.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }
            // A matching panel that is not an EffectiveOutstandFlange becomes null here and is
            // treated as absent. Otherwise a2 is taken as the top width and a1 as the bottom
            // width.
            var Flange1 = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveOutstandFlange;
            if (Flange1 != null)
            {
                bVertical_Top = Flange1.a2;
                bVertical_Bottom = Flange1.a1;
            }
            else
            {
                // Without an effective flange, each side gets c/2, so the two widths sum to c.
                bVertical_Top = ((OutstandFlange)section.SubPanels[0]).c / 2;
                bVertical_Bottom = ((OutstandFlange)section.SubPanels[0]).c / 2;
            }

            // The same lookup is made for the second leg, where a2 becomes the right width and a1
            // the left.
            var Flange2 = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
            if (Flange2 != null)
            {
                bHoizontal_Right = Flange2.a2;
                bHoizontal_Left = Flange2.a1;
            }
            else
            {
                bHoizontal_Right = ((OutstandFlange)section.SubPanels[1]).c / 2;
                bHoizontal_Left = ((OutstandFlange)section.SubPanels[1]).c / 2;
            }
        }

        /// <summary>
        /// Base section as for Hot Rolled Equal Leg Angles
        /// </summary>
        public HotRolledEqualLegAngle HotRolledEqualLegAngle => BaseSection as HotRolledEqualLegAngle;

        /// <summary>
        /// Effective Width of the outstand part of the flange at the top - default Flange with
        /// </summary>
        public double bVertical_Top { get; }
        /// <summary>
        /// Effective Width of the outstand part of the flange at the Bottom - default Flange with
        /// </summary>
        public double bVertical_Bottom { get; }
        /// <summary>
        /// Effective Width of the outstand part of the flange at the Right - default Flange with
        /// </summary>
        public double bHoizontal_Right { get; }
        /// <summary>
        /// Effective Width of the outstand part of the flange at the Left - default Flange with
        /// </summary>
        public double bHoizontal_Left { get; }

        protected override Shape GetShape()
        {
            var t = HotRolledEqualLegAngle.t;

            var h = HotRolledEqualLegAngle.h;

            var r1 = HotRolledEqualLegAngle.r1;
            var r2 = HotRolledEqualLegAngle.r2;
            var r3 = HotRolledEqualLegAngle.r3;
            var r4 = HotRolledEqualLegAngle.r4;

            // The widths are checked only when the shape is built, so an invalid width throws here
            // rather than in the constructor.
            if (bVertical_Top < 0 || double.IsNaN(bVertical_Top))
            {
                throw new ArgumentException($"{bVertical_Top} is not a valid input for {nameof(bVertical_Top)}", nameof(bVertical_Top));
            }

            if (bVertical_Bottom < 0 || double.IsNaN(bVertical_Bottom))
            {
                throw new ArgumentException($"{bVertical_Bottom} is not a valid input for {nameof(bVertical_Bottom)}", nameof(bVertical_Bottom));
            }
            if (bHoizontal_Right < 0 || double.IsNaN(bHoizontal_Right))
            {
                throw new ArgumentException($"{bHoizontal_Right} is not a valid input for {nameof(bHoizontal_Right)}", nameof(bHoizontal_Right));
            }

            if (bHoizontal_Left < 0 || double.IsNaN(bHoizontal_Left))
            {
                throw new ArgumentException($"{bHoizontal_Left} is not a valid input for {nameof(bHoizontal_Left)}", nameof(bHoizontal_Left));
            }


            // The gross outline is rebuilt from the same dimensions with an empty name, and its
            // extents locate the two legs.
            var s = new HotRolledEqualLegAngle(h, t, r1, r2, r3, r4, "").Shape;

            var SectionHeight = s.MaxZ();
            var BaseZ = s.MinZ();
            var PlateTop = s.MaxY();
            var Start = s.MinY();

            List<Shape> holes = new();

            // Rounding to 6 decimals means widths that sum to h − t − r1 within floating error cut
            // no hole. For example, h 100, t 10 and r1 12 give 78; widths of 30 and 30 leave an
            // 18-long strip from BaseZ + 52 to SectionHeight − 30, which is BaseZ + 70 if the
            // outline spans 100.
            if (Math.Round((bVertical_Top + bVertical_Bottom), 6) < Math.Round(h - t - r1, 6))
            {
                // The vertical strip covers the leg thickness, from Start to Start + t in Y.
                var PosY = Start;
                var PosZ = SectionHeight - bVertical_Top;
                var dY = Start + t;
                var dz = BaseZ + t + r1 + bVertical_Bottom;
                var hole = GetRectangularHole(PosY, PosZ, dY, dz);
                holes.Add(hole);
            }

            if (Math.Round((bHoizontal_Right + bHoizontal_Left), 6) < Math.Round(h - t - r1, 6))
            {
                // The horizontal strip starts t + r1 + the left width above the minimum Y and
                // stops the right width short of the maximum Y, over BaseZ to BaseZ + t.
                var PosY = Start + t + r1 + bHoizontal_Left;
                var PosZ = BaseZ;
                var dY = PlateTop - bHoizontal_Right;
                var dz = BaseZ + t;
                var hole = GetRectangularHole(PosY, PosZ, dY, dz);
                holes.Add(hole);
            }

            s.SubShapes.AddRange(holes);

            s.MoveCenterToCentroid();

            // Gross area plus 0.1% is the tolerance; a larger effective area throws.
            if (s.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return s;
        }

        /// <summary>
        /// Gross stress points are shifted by eNz in Y and eNy in Z and given the effective A, Iy
        /// and Iz, with their other values kept from the gross point.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            var stressPoints = new List<StressPoint>();
            foreach (var sp in BaseSection.StressPoints)
            {
                stressPoints.Add(new StressPoint(sp.Y + eNz, sp.Z + eNy, sp.t, sp.Omega, A, Iy, Iz, sp.It, sp.IOmega, sp.Sy, sp.Sz, sp.SOmega, sp.TauMxTCalculator));
            }
            return stressPoints;
        }

        /// <summary>
        /// New sub panels are built in the gross order: two outstand flanges with the gross t and
        /// stress points, then the angle part with its h, b and t. The effective widths are not
        /// applied to them.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            var f1 = new OutstandFlange(HotRolledEqualLegAngle.t, ((OutstandFlange)HotRolledEqualLegAngle.SubPanels[0]).StressPoint1, ((OutstandFlange)HotRolledEqualLegAngle.SubPanels[0]).StressPoint2);
            var f2 = new OutstandFlange(HotRolledEqualLegAngle.t, ((OutstandFlange)HotRolledEqualLegAngle.SubPanels[1]).StressPoint1, ((OutstandFlange)HotRolledEqualLegAngle.SubPanels[1]).StressPoint2);
            var p1 = new AnglePart(((AnglePart)HotRolledEqualLegAngle.SubPanels[2]).h,((AnglePart)HotRolledEqualLegAngle.SubPanels[2]).b, ((AnglePart)HotRolledEqualLegAngle.SubPanels[2]).t);
            return new List<ISubPanel>() { f1, f2, p1 };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid)
            {
                return false;
            }

            // Rounding to 10 decimals lets tiny negative residues count as zero.
            if (Math.Round(bVertical_Top, 10) < 0 || Math.Round(bVertical_Bottom, 10) < 0 || Math.Round(bHoizontal_Right, 10) < 0 || Math.Round(bHoizontal_Left, 10) < 0)
            {
                return false;
            }

            // Both legs are compared with the same flat length h − t − r1. A sum above it is
            // invalid here, whereas GetShape simply cuts no hole for such a sum.
            var bVerticalCombinedInput = Math.Round(HotRolledEqualLegAngle.h - HotRolledEqualLegAngle.t - HotRolledEqualLegAngle.r1, 10);
            if (Math.Round(bVertical_Top + bVertical_Bottom, 10) > bVerticalCombinedInput || Math.Round(bHoizontal_Right + bHoizontal_Left, 10) > bVerticalCombinedInput)
            {
                return false;
            }

            return true;
        }
    }
}
