/*
 * Builds the effective cross-section of a back-to-back pair of hot-rolled angles by cutting
 * rectangular holes out of the gross shape wherever a leg is not fully effective. The constructor
 * takes the widths kept at each end of the first angle's vertical and horizontal outstands from
 * the matching effective subpanels. GetShape rebuilds the gross pair, removes the part of each leg
 * between those widths and mirrors every hole onto the second angle. GeometryIsValid limits the
 * widths by the clear leg lengths, and the stress points and subpanels are rebuilt from the gross
 * section's own.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveDoubleHotRolledAngle : EffectiveDoubleSection
    {
        /// <summary>
        /// Only subpanels 0 and 1, the first angle's vertical and horizontal outstands, are looked
        /// up here; the second angle gets the same widths through the mirrored holes in GetShape.
        /// An effective subpanel whose SubPanel is not in the section's list makes the constructor
        /// throw.
        /// </summary>
        public EffectiveDoubleHotRolledAngle(DoubleHotRolledAngle section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            if(!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }

            Spacing = section.Spacing;
            // Find returns null when no effective subpanel refers to this outstand, and the
            // pattern then fails, as it does for an effective subpanel of another type, so the
            // else branch keeps c / 2 at each end; otherwise a2 is the width kept at the top and
            // a1 at the bottom.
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

            // The same lookup for the horizontal outstand: a2 becomes the width kept at the toe,
            // which GetShape subtracts from b, and a1 the width kept next to the root fillet.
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
        /// Every dimension used below goes through this getter, which throws when the base section
        /// is of another type.
        /// </summary>
        public DoubleHotRolledAngle DoubleHotRolledAngle
        {
            get
            {
                if (BaseSection is DoubleHotRolledAngle output)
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
        /// Widths kept effective, in the unit of the section dimensions: Top and Bottom split the
        /// vertical leg, Right (toe side) and Left (root side) the horizontal one.
        /// </summary>
        public double bVertical_Top { get; }
        public double bVertical_Bottom { get; }
        public double bHoizontal_Right { get; }
        public double bHoizontal_Left { get; }

        protected override Shape GetShape()
        {
            double tv = DoubleHotRolledAngle.VerticalFlangeThickness;
            double th = DoubleHotRolledAngle.HoizontalFlangeThickness;
            double r1 = DoubleHotRolledAngle.HoizontalFlangeToeRadius;
            double r2 = DoubleHotRolledAngle.VerticalFlangeToeRadius;
            double b = DoubleHotRolledAngle.Width;
            double h = DoubleHotRolledAngle.Depth;
            double r3 = DoubleHotRolledAngle.RootFilletRadius;

            //checking of the flanges
            if (bVertical_Top < 0 || double.IsNaN(bVertical_Top))
            {
                // A negative or NaN kept width has no geometric meaning, so the method throws
                // before any geometry is built.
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


            // A new gross pair with the same dimensions and spacing and an empty name supplies the
            // shape that the holes are added to.
            DoubleHotRolledAngle generalAngle = new DoubleHotRolledAngle(h, b, tv, th, r3, r2, r1, Spacing, "");
            Shape output = generalAngle.Shape;
            double maxZ = output.MaxZ();
            double minZ = output.MinZ();
            double maxY = output.MaxY();
            double minY = output.MinY();

            // rw is half the gap between the two angles, so every Z coordinate of the first
            // angle's holes is shifted by rw off the mirror axis.
            double rw = Spacing / 2;
            List<Shape> subShapes = new List<Shape>();
            // Rounding to 6 decimals with a strict less-than keeps a leg whose kept widths add up
            // to its clear length h - th - r3, up to float noise, from getting a zero-height hole.
            // Example: h = 100, th = 10, r3 = 12 gives 78, and kept widths 20 and 25 sum to 45, so
            // a hole is cut.
            if (Math.Round(bVertical_Top + bVertical_Bottom, 6) < Math.Round(h - th - r3, 6))
            {
                // The hole spans the leg thickness from rw to tv + rw; its upper edge lies
                // bVertical_Top below the top bound and its lower edge th + r3 + bVertical_Bottom
                // above the bottom bound, past the horizontal leg and the fillet.
                double z1 = rw;
                double y1 = maxZ - bVertical_Top;
                double z2 = tv + rw;
                double y2 = minZ + th + r3 + bVertical_Bottom;
                Shape s1 = GetRectangularHole(z1, y1, z2, y2);
                subShapes.Add(s1);
                // Mirroring across the Z axis places the matching hole in the second angle of the
                // pair.
                Shape mirroredSubshape = s1.Copy().MirrorShapeAroundZAxis();
                subShapes.Add(mirroredSubshape);
            }

            // The same test for the horizontal leg, against its clear length b - tv - r3.
            if (Math.Round(bHoizontal_Right + bHoizontal_Left, 6) < Math.Round(b - tv - r3, 6))
            {
                // The hole starts past the vertical leg, the fillet and the kept root width, and
                // it ends bHoizontal_Right from the toe. This depends on the orientation of
                // the rebuilt shape.
                double z1 = tv + r3 + bHoizontal_Left + rw;
                double y1 = minZ;
                // Example: b = 100, tv = 10, r3 = 12, rw = 5, bHoizontal_Left = 20 and
                // bHoizontal_Right = 25 give z1 = 47 and z2 = 80, a hole 33 wide, which is the
                // clear length 78 less the 45 kept.
                double z2 = b - bHoizontal_Right + rw;
                // The hole goes through the full thickness th at the bottom of the shape.
                double y2 = minZ + th;
                Shape s1 = GetRectangularHole(z1, y1, z2, y2);
                subShapes.Add(s1);
                Shape mirroredSubshape = s1.Copy().MirrorShapeAroundZAxis();
                subShapes.Add(mirroredSubshape);
            }


            // The centre moves to the centroid of the section with its holes, not of the gross
            // pair.
            output.SubShapes.AddRange(subShapes);
            output.MoveCenterToCentroid();

            // The 0.1% margin lets rounding pass while still throwing when the effective area is
            // larger than the gross area.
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
                // Each gross stress point keeps its t, Omega, It, IOmega, Sy, Sz, SOmega and
                // TauMxTCalculator, takes the effective A, Iy and Iz, and is moved by the offsets:
                // Y by eNz and Z by eNy.
                output.Add(new StressPoint(sp.Y + eNz, sp.Z + eNy, sp.t, sp.Omega,
                    A, Iy, Iz, sp.It, sp.IOmega, sp.Sy, sp.Sz, sp.SOmega, sp.TauMxTCalculator));
            }
            return output;
        }


        protected override List<ISubPanel> GetSubPanels()
        {
            // The six subpanels follow the base section's order, outstands at 0, 1, 3 and 4 and
            // angle parts at 2 and 5, so an index means the same subpanel in both lists; each
            // outstand reuses the base's stress points and takes its leg's thickness.
            ISubPanel op1 = new OutstandFlange(DoubleHotRolledAngle.VerticalFlangeThickness, ((OutstandFlange)DoubleHotRolledAngle.SubPanels[0]).StressPoint1,
                    ((OutstandFlange)DoubleHotRolledAngle.SubPanels[0]).StressPoint2);
            
            ISubPanel op2 = new OutstandFlange(DoubleHotRolledAngle.HoizontalFlangeThickness, ((OutstandFlange)DoubleHotRolledAngle.SubPanels[1]).StressPoint1,
                    ((OutstandFlange)DoubleHotRolledAngle.SubPanels[1]).StressPoint2);
            
            // Each angle part copies h, b and t from the base's angle part at the same index.
            ISubPanel cp1 = new AnglePart(((AnglePart)DoubleHotRolledAngle.SubPanels[2]).h, ((AnglePart)DoubleHotRolledAngle.SubPanels[2]).b, ((AnglePart)DoubleHotRolledAngle.SubPanels[2]).t);
            
            ISubPanel op3 = new OutstandFlange(DoubleHotRolledAngle.VerticalFlangeThickness, ((OutstandFlange)DoubleHotRolledAngle.SubPanels[3]).StressPoint1,
                ((OutstandFlange)DoubleHotRolledAngle.SubPanels[3]).StressPoint2);
           
            ISubPanel op4 = new OutstandFlange(DoubleHotRolledAngle.HoizontalFlangeThickness, ((OutstandFlange)DoubleHotRolledAngle.SubPanels[4]).StressPoint1,
               ((OutstandFlange)DoubleHotRolledAngle.SubPanels[4]).StressPoint2);
            ISubPanel cp2 = new AnglePart(((AnglePart)DoubleHotRolledAngle.SubPanels[5]).h, ((AnglePart)DoubleHotRolledAngle.SubPanels[5]).b, ((AnglePart)DoubleHotRolledAngle.SubPanels[5]).t);
            
            return new List<ISubPanel>() { op1, op2, cp1, op3, op4, cp2 };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid) return false;
            // Rounding to 10 decimals keeps tiny negative float noise from failing the sign test.
            if (Math.Round(bVertical_Top, 10) < 0 || Math.Round(bVertical_Bottom, 10) < 0 ||
                Math.Round(bHoizontal_Right, 10) < 0 || Math.Round(bHoizontal_Left, 10) < 0)
            {
                return false;
            }
            // references bounds the vertical leg and referenceb the horizontal one; a sum equal to
            // its bound is valid, and it is the case in which GetShape cuts no hole.
            double references = Math.Round(DoubleHotRolledAngle.Depth - DoubleHotRolledAngle.HoizontalFlangeThickness - DoubleHotRolledAngle.RootFilletRadius, 10);
            double referenceb = Math.Round(DoubleHotRolledAngle.Width - DoubleHotRolledAngle.VerticalFlangeThickness - DoubleHotRolledAngle.RootFilletRadius, 10);

            if (Math.Round(bVertical_Top + bVertical_Bottom, 10) > references || Math.Round(bHoizontal_Right + bHoizontal_Left, 10) > referenceb)
            {
                return false;
            }

            return true;
        }
    }
}
