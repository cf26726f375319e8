/*
 * Builds the effective cross-section of a hot-rolled angle from the effective widths of its two
 * legs. The constructor turns the effective outstand flanges into four kept widths, using half of
 * a panel's c where none is given. GetShape cuts at most one rectangular hole per leg, clear of
 * the root fillet, into a freshly built gross angle shape and re-centres it. Stress points are
 * copied with the effective properties, sub-panels are rebuilt from the base section's, and
 * GeometryIsValid limits the widths to each leg's length beyond the fillet.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveHotRolledAngle : EffectiveSection
    {
        /// <summary>
        /// Sub-panel 0 is read as the vertical leg and sub-panel 1 as the horizontal leg, both as
        /// OutstandFlanges. Every supplied effective sub-panel must belong to the section.
        /// </summary>
        public EffectiveHotRolledAngle(HotRolledAngle section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {

            #region Check subpanels are on the section

            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new System.Exception("Subpanels are not on the section");
            }
            #endregion

            // On the vertical leg, a2 is the width kept at the top tip and a1 the width kept just
            // above the root fillet. Without an effective panel, each side gets half of c.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveOutstandFlange outstandFlange1)
            {
                bVertical_Top = outstandFlange1.a2;
                bVertical_Bottom = outstandFlange1.a1;
            }
            else
            {
                bVertical_Top = (section.SubPanels[0] as OutstandFlange).c / 2;
                bVertical_Bottom = (section.SubPanels[0] as OutstandFlange).c / 2;
            }
            // On the horizontal leg, a1 is kept next to the fillet on the left and a2 at the right
            // tip.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveOutstandFlange outstandFlange2)
            {
                bHoizontal_Right = outstandFlange2.a2;
                bHoizontal_Left = outstandFlange2.a1;

            }
            else
            {
                bHoizontal_Right = (section.SubPanels[1] as OutstandFlange).c / 2;
                bHoizontal_Left = (section.SubPanels[1] as OutstandFlange).c / 2;
            }
        }

        /// <summary>
        /// Throws unless BaseSection is a HotRolledAngle. The geometry methods read every dimension
        /// through this property.
        /// </summary>
        public HotRolledAngle HotRolledAngle
        {
            get
            {
                if (BaseSection is HotRolledAngle maybeHotRolledAngle)
                {
                    return maybeHotRolledAngle;
                }
                else
                {
                    throw new System.Exception("Invalid base section");
                }
            }
        }

        public double bVertical_Top { get; }
        public double bVertical_Bottom { get; }
        public double bHoizontal_Right { get; }
        public double bHoizontal_Left { get; }
        protected override Shape GetShape()
        {


            // tf is the vertical leg's thickness and sets the hole width in Y. tw is the
            // horizontal leg's thickness and sets the hole height in Z.
            double tf = HotRolledAngle.VerticalFlangeThickness;
            double tw = HotRolledAngle.HoizontalFlangeThickness;
            double b = HotRolledAngle.Width;
            double h = HotRolledAngle.Depth;
            double r = HotRolledAngle.RootFilletRadius;
            double r1 = HotRolledAngle.VerticalFlangeToeRadius;
            double r2 = HotRolledAngle.HoizontalFlangeToeRadius;

            #region Validation

            // The NaN test is needed because NaN < 0 is false, so the comparison alone would let
            // NaN through.
            if (bVertical_Top < 0 || double.IsNaN(bVertical_Top))
            {
                throw new System.ArgumentException($"{bVertical_Top} is not a valid input for {nameof(bVertical_Top)}", nameof(bVertical_Top));

            }

            if (bVertical_Bottom < 0 || double.IsNaN(bVertical_Bottom))
            {
                throw new System.ArgumentException($"{bVertical_Bottom} is not a valid input for {nameof(bVertical_Bottom)}", nameof(bVertical_Bottom));

            }


            if (bHoizontal_Right < 0 || double.IsNaN(bHoizontal_Right))
            {
                throw new System.ArgumentException($"{bHoizontal_Right} is not a valid input for {nameof(bHoizontal_Right)}", nameof(bHoizontal_Right));

            }

            if (bHoizontal_Left < 0 || double.IsNaN(bHoizontal_Left))
            {
                throw new System.ArgumentException($"{bHoizontal_Left} is not a valid input for {nameof(bHoizontal_Left)}", nameof(bHoizontal_Left));

            }

            #endregion

            // Builds a new gross angle, so the in-place SubShapes edit below alters this
            // instance's shape and not BaseSection's.
            HotRolledAngle gross = new(h, b, tf, tw, r, r1, r2, "");

            var grossShape = gross.Shape;
            double z_max = grossShape.MaxZ();
            double z_min = grossShape.MinZ();
            double y_max = grossShape.MaxY();
            double y_min = grossShape.MinY();

            List<Shape> subShapes = new();

            // The vertical leg's clear length above the fillet is h - tw - r. For example, h =
            // 100, tw = 10, r = 12 and top and bottom widths of 30 leave 78 - 60 = 18. The hole
            // then runs from z_min + 52 to z_max - 30 across the tf-thick leg, given z_max - z_min
            // = h.
            if (System.Math.Round(bVertical_Top + bVertical_Bottom, 6) < System.Math.Round(h - tw - r, 6))
            {
                Shape hole1 = GetRectangularHole(y_min, z_max - bVertical_Top, y_min + tf, z_min + tw + r + bVertical_Bottom);
                subShapes.Add(hole1);
            }

            // The horizontal leg follows the same rule. Its hole fills the tw band from z_min and
            // starts tf + r + bHoizontal_Left from the left edge.
            if (System.Math.Round(bHoizontal_Right + bHoizontal_Left, 6) < System.Math.Round(b - tf - r, 6))
            {
                Shape hole1 = GetRectangularHole(y_min + tf + r + bHoizontal_Left, z_min, y_max - bHoizontal_Right, z_min + tw);
                subShapes.Add(hole1);
            }


           
            grossShape.SubShapes.AddRange(subShapes);
            // Re-centring moves the centroid toward the material that remains after the holes.
            grossShape.MoveCenterToCentroid();

            // The effective area may exceed the gross area by at most 0.1 %, a margin for
            // rounding.
            if (grossShape.A() > BaseSection.A * 1.001)
            {
                throw new System.Exception("Area of the effective section is greater than the area of the gross section");
            }

            return grossShape;
        }


        /// <summary>
        /// Copies each base stress point, offsetting Y by eNz and Z by eNy and substituting the
        /// effective A, Iy and Iz. The other per-point values are carried over unchanged.
        /// </summary>
        protected override List<StressPoint> GetStressPoints() {
            List<StressPoint> stressPoints = new();

            foreach (var stressPoint in BaseSection.StressPoints)
            {
                stressPoints.Add(new(stressPoint.Y + eNz, stressPoint.Z + eNy, stressPoint.t, stressPoint.Omega, A, Iy, Iz, stressPoint.It, stressPoint.IOmega, stressPoint.Sy, stressPoint.Sz, stressPoint.SOmega, stressPoint.TauMxTCalculator));
            }

            return stressPoints;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // The legs are rebuilt from the base section's own sub-panel stress points and
            // thicknesses, not from this section's offset points, and the AnglePart keeps the base
            // h, b and t. The order is vertical leg, horizontal leg, AnglePart.
            ISubPanel subPanel1 = new OutstandFlange(HotRolledAngle.VerticalFlangeThickness,((OutstandFlange)HotRolledAngle.SubPanels[0]).StressPoint1, ((OutstandFlange)HotRolledAngle.SubPanels[0]).StressPoint2);
            ISubPanel subPanel2 = new OutstandFlange(HotRolledAngle.HoizontalFlangeThickness, ((OutstandFlange)HotRolledAngle.SubPanels[1]).StressPoint1, ((OutstandFlange)HotRolledAngle.SubPanels[1]).StressPoint2);
            ISubPanel subPanel3 = new AnglePart(((AnglePart)HotRolledAngle.SubPanels[2]).h, ((AnglePart)HotRolledAngle.SubPanels[2]).b, ((AnglePart)HotRolledAngle.SubPanels[2]).t);
            return new List<ISubPanel> {subPanel1,subPanel2, subPanel3  };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid)
            {
                return false;
            }

            // Rounding to 10 places makes noise such as -1e-12 round to zero, so it passes the
            // sign test.
            if (System.Math.Round(bVertical_Top, 10) < 0 || System.Math.Round(bVertical_Bottom, 10) < 0 || System.Math.Round(bHoizontal_Right, 10) < 0 || System.Math.Round(bHoizontal_Left, 10) < 0)
            {
                return false;
            }

            // Each leg's clear length excludes the other leg's thickness and the root radius.
            // Widths summing exactly to it mean the leg is fully effective, so no hole is cut.
            double maxClearVertical = System.Math.Round(HotRolledAngle.Depth - HotRolledAngle.HoizontalFlangeThickness - HotRolledAngle.RootFilletRadius, 10);
            double maxClearHorizontal = System.Math.Round(HotRolledAngle.Width - HotRolledAngle.VerticalFlangeThickness - HotRolledAngle.RootFilletRadius, 10);
            if (System.Math.Round(bVertical_Top + bVertical_Bottom, 10) > maxClearVertical || System.Math.Round(bHoizontal_Right + bHoizontal_Left, 10) > maxClearHorizontal)
            {
                return false;
            }

            return true;
        }
    }
}
