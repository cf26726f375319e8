/*
 * Builds the effective cross-section of a rectangular hollow section from effective widths of its
 * four walls. The constructor maps optional effective sub-panels for the top, bottom, left and
 * right walls (base indices 0 to 3) to two widths per wall. A wall with no entry gets half its c
 * on each side. GetShape takes a fresh gross shape from the base section, cuts a rectangular hole
 * in each wall whose widths do not reach its flat length, then re-centres the shape and checks its
 * area. Stress points and sub-panels come from the base section.
 */
using MathNet.Numerics;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveRectangularHollowSection : EffectiveSection
    {
        /// <summary>
        /// Uses as, so this is null rather than an exception when BaseSection is some other section
        /// type.
        /// </summary>
        public RectangularHollowSection RectangularHollowSection => BaseSection as RectangularHollowSection;

        /// <summary>
        /// Top-wall widths, measured from the ends of its flat part, which lie t + ri in from minY
        /// and maxY.
        /// </summary>
        public double bLeft_Top { get; }

        public double bRight_Top { get; }

        /// <summary>
        /// Right-wall widths, measured from the ends of its flat part, which lie t + ri in from
        /// maxZ and minZ.
        /// </summary>
        public double bTop_Right { get; }

        public double bBottom_Right { get; }

        /// <summary>
        /// Bottom-wall widths, measured the same way as the top wall's.
        /// </summary>
        public double bLeft_Bottom { get; }

        public double bRight_Bottom { get; }

        /// <summary>
        /// Left-wall widths, measured the same way as the right wall's.
        /// </summary>
        public double bTop_Left { get; }

        public double bBottom_Left { get; }

        /// <summary>
        /// section.SubPanels is indexed top, bottom, left, right, and each wall must be an
        /// InternalPart; an empty list gives a fully effective section.
        /// </summary>
        public EffectiveRectangularHollowSection(RectangularHollowSection section, System.Collections.Generic.List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            // Any entry from a different section stops construction; an empty list passes, because
            // TrueForAll is true when there are no items.
            if (effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)) == false)
            {
                throw new Exception("Subpanels are not on the section");
            }

            //Top
            EffectiveInternalPart effectiveTopPlate = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveInternalPart;
            // For horizontal walls a1 is the left-end width and a2 the right-end width; for side
            // walls, further down, a1 is the bottom end and a2 the top end.
            if (effectiveTopPlate != null)
            {
                bLeft_Top = effectiveTopPlate.a1;
                bRight_Top = effectiveTopPlate.a2;
            }
            else
            {
                // The two halves add up to c, for example 40 + 40 for c = 80, so the wall is
                // treated as fully effective.
                bLeft_Top = (section.SubPanels[0] as InternalPart).c / 2;
                bRight_Top = (section.SubPanels[0] as InternalPart).c / 2;
            }

            //Bottom Plate
            EffectiveInternalPart effectiveBottomPlate = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveInternalPart;
            if (effectiveBottomPlate != null)
            {
                bLeft_Bottom = effectiveBottomPlate.a1;
                bRight_Bottom = effectiveBottomPlate.a2;
            }
            else
            {
                bLeft_Bottom = (section.SubPanels[1] as InternalPart).c / 2;
                bRight_Bottom = (section.SubPanels[1] as InternalPart).c / 2;
            }

            //Left Plate
            EffectiveInternalPart effectiveLeftPlate = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) as EffectiveInternalPart;
            if (effectiveLeftPlate != null)
            {
                // A null result from Find or from the as cast falls through to the halved-c
                // branch.
                bBottom_Left = effectiveLeftPlate.a1;
                bTop_Left = effectiveLeftPlate.a2;
            }
            else
            {
                bBottom_Left = (section.SubPanels[2] as InternalPart).c / 2;
                bTop_Left = (section.SubPanels[2] as InternalPart).c / 2;
            }

            //Right Plate
            EffectiveInternalPart effectiveRightPlate = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[3]) as EffectiveInternalPart;
            if (effectiveRightPlate != null)
            {
                bBottom_Right = effectiveRightPlate.a1;
                bTop_Right = effectiveRightPlate.a2;
            }
            else
            {
                bBottom_Right = (section.SubPanels[3] as InternalPart).c / 2;
                bTop_Right = (section.SubPanels[3] as InternalPart).c / 2;
            }
        }

        /// <summary>
        /// Produces the gross hollow outline with one rectangular hole in each wall that is not
        /// fully effective.
        /// </summary>
        protected override Shape GetShape()
        {
            double b = RectangularHollowSection.b;
            double t = RectangularHollowSection.t;
            double ri = RectangularHollowSection.ri;
            double ro = RectangularHollowSection.ro;
            double h = RectangularHollowSection.h;

            // Rejects negative or NaN widths before any geometry is built.
            if (bLeft_Top < 0 || Double.IsNaN(bLeft_Top))
            {
                throw new ArgumentException($"{bLeft_Top} is not a valid input for {nameof(bLeft_Top)}", nameof(bLeft_Top));
            }
            if (bRight_Top < 0 || Double.IsNaN(bRight_Top))
            {
                throw new ArgumentException($"{bRight_Top} is not a valid input for {nameof(bRight_Top)}", nameof(bRight_Top));
            }
            if (bTop_Right < 0 || Double.IsNaN(bTop_Right))
            {
                throw new ArgumentException($"{bTop_Right} is not a valid input for {nameof(bTop_Right)}", nameof(bTop_Right));
            }
            if (bBottom_Right < 0 || Double.IsNaN(bBottom_Right))
            {
                throw new ArgumentException($"{bBottom_Right} is not a valid input for {nameof(bBottom_Right)}", nameof(bBottom_Right));
            }
            if (bLeft_Bottom < 0 || Double.IsNaN(bLeft_Bottom))
            {
                throw new ArgumentException($"{bLeft_Bottom} is not a valid input for {nameof(bLeft_Bottom)}", nameof(bLeft_Bottom));
            }
            if (bRight_Bottom < 0 || Double.IsNaN(bRight_Bottom))
            {
                throw new ArgumentException($"{bRight_Bottom} is not a valid input for {nameof(bRight_Bottom)}", nameof(bRight_Bottom));
            }
            if (bTop_Left < 0 || Double.IsNaN(bTop_Left))
            {
                throw new ArgumentException($"{bTop_Left} is not a valid input for {nameof(bTop_Left)}", nameof(bTop_Left));
            }
            if (bBottom_Left < 0 || Double.IsNaN(bBottom_Left))
            {
                throw new ArgumentException($"{bBottom_Left} is not a valid input for {nameof(bBottom_Left)}", nameof(bBottom_Left));
            }

            Shape shape = RectangularHollowSection.GetNewShape();

            double maxZ = shape.MaxZ();
            double minZ = shape.MinZ();
            double maxY = shape.MaxY();
            double minY = shape.MinY();

            System.Collections.Generic.List<Shape> subShapes = new System.Collections.Generic.List<Shape>();
            // The flat length is b - 2(t + ri). Example: b = 100, t = 5, ri = 5 gives 80; widths
            // of 25 and 25 leave a hole 30 wide through the top t of the shape, from minY + 35 to
            // maxY - 35.
            if (Math.Round(bLeft_Top + bRight_Top, 6) < Math.Round(b - 2 * (t + ri), 6))
            {
                double left = minY + t + ri + bLeft_Top;
                double top = maxZ - t;
                double right = maxY - t - ri - bRight_Top;
                double bottom = maxZ;
                Shape effectiveTopPlate = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveTopPlate);
            }

            // Cuts the right wall, the strip from maxY - t to maxY. The hole runs from
            // bBottom_Right above the lower end of the flat part to bTop_Right below its upper
            // end.
            if (Math.Round(bTop_Right + bBottom_Right, 6) < Math.Round(h - 2 * (t + ri), 6))
            {
                double left = maxY - t;
                double top = minZ + t + ri + bBottom_Right;
                double right = maxY;
                double bottom = maxZ - t - ri - bTop_Right;
                Shape effectiveBottomPlate = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveBottomPlate);
            }

            // Cuts the bottom wall, from minZ to minZ + t, using the bottom widths.
            if (Math.Round(bLeft_Bottom + bRight_Bottom, 6) < Math.Round(b - 2 * (t + ri), 6))
            {
                double left = minY + t + ri + bLeft_Bottom;
                double top = minZ;
                double right = maxY - t - ri - bRight_Bottom;
                double bottom = minZ + t;
                Shape effectiveLeftPlate = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveLeftPlate);
            }

            // Cuts the left wall, the strip from minY to minY + t, using the left widths.
            if (Math.Round(bTop_Left + bBottom_Left, 6) < Math.Round(h - 2 * (t + ri), 6))
            {
                double left = minY;
                double top = minZ + t + ri + bBottom_Left;
                double right = minY + t;
                double bottom = maxZ - t - ri - bTop_Left;
                Shape effectiveRightPlate = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveRightPlate);
            }

            // The centroid move follows the holes, so the origin ends up on the centroid of the
            // reduced section.
            shape.SubShapes.AddRange(subShapes);
            shape.MoveCenterToCentroid();

            // An area more than 0.1 % above the gross area is treated as an error.
            if (shape.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return shape;
        }

        /// <summary>
        /// Copies each base stress point with Y offset by eNz and Z by eNy. Each copy gets this
        /// section's A, Iy and Iz and keeps the base point's other values.
        /// </summary>
        protected override System.Collections.Generic.List<StressPoint> GetStressPoints()
        {
            System.Collections.Generic.List<StressPoint> stressPoints = new System.Collections.Generic.List<StressPoint>();

            foreach (var item in BaseSection.StressPoints)
            {
                stressPoints.Add(new StressPoint(item.Y + eNz, item.Z + eNy, item.t, item.Omega, A, Iy, Iz, item.It, item.IOmega, item.Sy, item.Sz, item.SOmega, item.TauMxTCalculator));
            }

            return stressPoints;
        }

        /// <summary>
        /// Builds new InternalPart walls of thickness t from the stress points of the base
        /// section's own sub-panels, not from the offset points. The list keeps the constructor's
        /// index order: top, bottom, left, right.
        /// </summary>
        protected override System.Collections.Generic.List<ISubPanel> GetSubPanels()
        {
            ISubPanel stressPoint1 = new InternalPart(RectangularHollowSection.t, (RectangularHollowSection.SubPanels[0] as InternalPart).StressPoint1, (RectangularHollowSection.SubPanels[0] as InternalPart).StressPoint2)
            {
            };

            ISubPanel stressPoint3 = new InternalPart(RectangularHollowSection.t, (RectangularHollowSection.SubPanels[1] as InternalPart).StressPoint1, (RectangularHollowSection.SubPanels[1] as InternalPart).StressPoint2)
            {
            };

            ISubPanel stressPoint5 = new InternalPart(RectangularHollowSection.t, (RectangularHollowSection.SubPanels[2] as InternalPart).StressPoint1, (RectangularHollowSection.SubPanels[2] as InternalPart).StressPoint2)
            {
            };

            ISubPanel stressPoint7 = new InternalPart(RectangularHollowSection.t, (RectangularHollowSection.SubPanels[3] as InternalPart).StressPoint1, (RectangularHollowSection.SubPanels[3] as InternalPart).StressPoint2)
            {
            };

            return new System.Collections.Generic.List<ISubPanel>()
            {
                stressPoint1,   //Top plate
                stressPoint3,   //Bottom plate
                stressPoint5,   //Left plate
                stressPoint7,   //Right plate
            };
        }

        /// <summary>
        /// Valid only if the base section is valid, no width is negative after rounding to 10
        /// decimals, and no wall's widths add up to more than its flat length.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (BaseSection.IsGeometryValid == false)
            {
                return false;
            }

            if (Math.Round(bLeft_Top, 10) < 0 ||
                Math.Round(bRight_Top, 10) < 0 ||
                Math.Round(bTop_Right, 10) < 0 ||
                Math.Round(bBottom_Right, 10) < 0 ||
                Math.Round(bLeft_Bottom, 10) < 0 ||
                Math.Round(bRight_Bottom, 10) < 0 ||
                Math.Round(bTop_Left, 10) < 0 ||
                Math.Round(bBottom_Left, 10) < 0)
            {
                return false;
            }

            // Top and bottom walls are limited to b - 2(t + ri) and side walls to h - 2(t + ri),
            // the same lengths GetShape compares against.
            double maxWidthFlange = Math.Round(RectangularHollowSection.b - 2 * (RectangularHollowSection.t + RectangularHollowSection.ri), 10);
            double maxHeightWeb = Math.Round(RectangularHollowSection.h - 2 * (RectangularHollowSection.t + RectangularHollowSection.ri), 10);
            if (Math.Round(bLeft_Top + bRight_Top, 10) > maxWidthFlange ||
                Math.Round(bTop_Right + bBottom_Right, 10) > maxHeightWeb ||
                Math.Round(bLeft_Bottom + bRight_Bottom, 10) > maxWidthFlange ||
                Math.Round(bTop_Left + bBottom_Left, 10) > maxHeightWeb)
            {
                return false;
            }

            return true;
        }
    }
}
