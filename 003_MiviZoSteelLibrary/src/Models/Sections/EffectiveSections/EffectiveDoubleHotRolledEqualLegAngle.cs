/*
 * Builds the effective cross-section of a back-to-back pair of equal-leg hot-rolled angles by
 * cutting rectangular holes out of the gross shape where a leg is partly ineffective. The
 * constructor reads the widths kept at each end of the first angle's two outstands from the
 * matching effective subpanels or keeps half of c at each end. GetShape rebuilds the gross pair
 * from the single leg length and thickness, cuts a hole in each leg whose kept widths fall short
 * of the clear length and mirrors it onto the second angle. GeometryIsValid applies one
 * clear-length bound to both legs.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveDoubleHotRolledEqualLegAngle : EffectiveDoubleSection
    {
        /// <summary>
        /// Effective subpanels must all belong to the section or the constructor throws; only
        /// subpanels 0 and 1, the first angle's vertical and horizontal outstands, set the kept
        /// widths.
        /// </summary>
        public EffectiveDoubleHotRolledEqualLegAngle(DoubleHotRolledEqualLegAngle section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            if(!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }

            Spacing = section.Spacing;
            // A missing match, or one that is not an EffectiveOutstandFlange, falls to the else
            // branch with c / 2 kept at each end; a match gives a2 to the top and a1 to the
            // bottom.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveOutstandFlange ef1)
            {
                bVertical_Top = ef1.a2;
                bVertical_Bottom = ef1.a1;
            }
            else
            {
                bVertical_Top = ((OutstandFlange)section.SubPanels[0]).c / 2d;
                bVertical_Bottom = ((OutstandFlange)section.SubPanels[0]).c / 2d;
            }


            // For the horizontal outstand a2 is the width kept at the toe and a1 the width kept
            // next to the root fillet.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveOutstandFlange ef3)
            {
                bHoizontal_Right = ef3.a2;
                bHoizontal_Left = ef3.a1;
            }
            else
            {
                bHoizontal_Right = ((OutstandFlange)section.SubPanels[1]).c / 2d;
                bHoizontal_Left = ((OutstandFlange)section.SubPanels[1]).c / 2d;
            }
        }

        /// <summary>
        /// Throws when the base section is not an equal-leg pair; all dimensions below are read
        /// through it.
        /// </summary>
        public DoubleHotRolledEqualLegAngle DoubleHotRolledEqualLegAngle
        {
            get
            {
                if (BaseSection is DoubleHotRolledEqualLegAngle output)
                {
                    return output;
                }
                else
                {
                    throw new Exception("Invalid base section");
                }
            }
        }

        /// <summary>
        /// Widths kept effective: Top and Bottom on the vertical leg, Right at the toe and Left at
        /// the root of the horizontal leg.
        /// </summary>
        public double bVertical_Top { get; }
        public double bVertical_Bottom { get; }
        public double bHoizontal_Right { get; }
        public double bHoizontal_Left { get; }

        protected override Shape GetShape()
        {
            // Both legs share one thickness t and one length h; r1 is the radius subtracted with t
            // from each leg's clear length, while r2 to r4 only go into rebuilding the gross pair.
            double t = DoubleHotRolledEqualLegAngle.t;
            double h = DoubleHotRolledEqualLegAngle.h;
            double r1 = DoubleHotRolledEqualLegAngle.r1;
            double r2 = DoubleHotRolledEqualLegAngle.r2;
            double r3 = DoubleHotRolledEqualLegAngle.r3;
            double r4 = DoubleHotRolledEqualLegAngle.r4;

            //checking of the flanges
            if (bVertical_Top < 0 || double.IsNaN(bVertical_Top))
            {
                // Negative or NaN widths throw here, before a shape is built from them.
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


            // The holes are cut into a newly built gross pair with the same dimensions and spacing
            // and an empty name.
            DoubleHotRolledEqualLegAngle generalAngle = new DoubleHotRolledEqualLegAngle(h, t, r1, r2, r3, r4, Spacing, "");
            Shape output = generalAngle.Shape;
            double maxZ = output.MaxZ();
            double minZ = output.MinZ();
            double maxY = output.MaxY();
            double minY = output.MinY();

            // Half the gap between the angles; it offsets every Z coordinate of the first angle's
            // holes from the mirror axis.
            double rw = Spacing / 2;
            List<Shape> subShapes = new List<Shape>();
            // A hole is cut only when the kept widths, rounded to 6 decimals, are strictly less
            // than h - t - r1; e.g. h = 100, t = 10, r1 = 12 gives 78, so kept widths 39 and 39
            // cut nothing.
            if (Math.Round(bVertical_Top + bVertical_Bottom, 6) < Math.Round(h - t - r1, 6))
            {
                // The hole spans z from rw to t + rw, and its edges lie bVertical_Top below the
                // top bound and t + r1 + bVertical_Bottom above the bottom bound.
                double z1 = rw;
                double y1 = maxZ - bVertical_Top;
                double z2 = t + rw;
                double y2 = minZ + t + r1 + bVertical_Bottom;
                Shape s1 = GetRectangularHole(z1, y1, z2, y2);
                subShapes.Add(s1);
                // The mirrored copy is the matching hole in the second angle.
                Shape mirroredSubshape = s1.Copy().MirrorShapeAroundZAxis();
                subShapes.Add(mirroredSubshape);
            }

            // Equal legs give the horizontal leg the same clear length h - t - r1.
            if (Math.Round(bHoizontal_Right + bHoizontal_Left, 6) < Math.Round(h - t - r1, 6))
            {
                // The horizontal hole begins past the vertical leg, the fillet and the kept root
                // width, and it ends bHoizontal_Right from the toe.
                double z1 = t + r1 + bHoizontal_Left + rw;
                double y1 = minZ;
                // Example: h = 80, t = 8, r1 = 10, rw = 4, bHoizontal_Left = 15 and
                // bHoizontal_Right = 20 give z1 = 37 and z2 = 64, a hole 27 wide, which is the
                // clear length 62 less the 35 kept.
                double z2 = h - bHoizontal_Right + rw;
                double y2 = minZ + t;
                Shape s1 = GetRectangularHole(z1, y1, z2, y2);
                subShapes.Add(s1);
                Shape mirroredSubshape = s1.Copy().MirrorShapeAroundZAxis();
                subShapes.Add(mirroredSubshape);
            }


            // The centroid is taken after the holes are added, so the centre reflects the reduced
            // section.
            output.SubShapes.AddRange(subShapes);
            output.MoveCenterToCentroid();

            // Throws when the effective area is more than 0.1% larger than the gross area.
            if (output.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return output;
        }


        protected override List<StressPoint> GetStressPoints()
        {
            List<StressPoint> output = new List<StressPoint>();
            foreach (StressPoint sp in BaseSection.StressPoints)
            {
                // Gross stress points are shifted by eNz in Y and eNy in Z and paired with the
                // effective A, Iy and Iz, keeping their other values.
                output.Add(new StressPoint(sp.Y + eNz, sp.Z + eNy, sp.t, sp.Omega,
                    A, Iy, Iz, sp.It, sp.IOmega, sp.Sy, sp.Sz, sp.SOmega, sp.TauMxTCalculator));
            }
            return output;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // All four outstands take the single thickness t and reuse the base's stress points;
            // angle parts at 2 and 5 copy h, b and t, keeping the base section's order.
            ISubPanel op1 = new OutstandFlange(DoubleHotRolledEqualLegAngle.t, ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[0]).StressPoint1,
                    ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[0]).StressPoint2);
            ISubPanel op2 = new OutstandFlange(DoubleHotRolledEqualLegAngle.t, ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[1]).StressPoint1,
                    ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[1]).StressPoint2);
            ISubPanel cp1 = new AnglePart(((AnglePart)DoubleHotRolledEqualLegAngle.SubPanels[2]).h, ((AnglePart)DoubleHotRolledEqualLegAngle.SubPanels[2]).b, ((AnglePart)DoubleHotRolledEqualLegAngle.SubPanels[2]).t);
            ISubPanel op3 = new OutstandFlange(DoubleHotRolledEqualLegAngle.t, ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[3]).StressPoint1,
                ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[3]).StressPoint2);
            ISubPanel op4 = new OutstandFlange(DoubleHotRolledEqualLegAngle.t, ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[4]).StressPoint1,
               ((OutstandFlange)DoubleHotRolledEqualLegAngle.SubPanels[4]).StressPoint2);
            ISubPanel cp2 = new AnglePart(((AnglePart)DoubleHotRolledEqualLegAngle.SubPanels[5]).h, ((AnglePart)DoubleHotRolledEqualLegAngle.SubPanels[5]).b, ((AnglePart)DoubleHotRolledEqualLegAngle.SubPanels[5]).t);
            
            return new List<ISubPanel>() { op1, op2, cp1, op3, op4, cp2 };
        }

        protected override bool GeometryIsValid()
        {
            // The base geometry must be valid and every kept width, rounded to 10 decimals, must
            // not be negative.
            if (!BaseSection.IsGeometryValid) return false;
            if (Math.Round(bVertical_Top, 10) < 0 || Math.Round(bVertical_Bottom, 10) < 0 ||
                Math.Round(bHoizontal_Right, 10) < 0 || Math.Round(bHoizontal_Left, 10) < 0)
            {
                return false;
            }
            // Both bounds are the same h - t - r1 because the legs are equal; a sum equal to it is
            // valid and leaves that leg without a hole.
            double references = Math.Round(DoubleHotRolledEqualLegAngle.h - DoubleHotRolledEqualLegAngle.t - DoubleHotRolledEqualLegAngle.r1, 10);
            double referenceb = Math.Round(DoubleHotRolledEqualLegAngle.h - DoubleHotRolledEqualLegAngle.t - DoubleHotRolledEqualLegAngle.r1, 10);

            if (Math.Round(bVertical_Top + bVertical_Bottom, 10) > references || Math.Round(bHoizontal_Right + bHoizontal_Left, 10) > referenceb)
            {
                return false;
            }

            return true;
        }
    }
}
