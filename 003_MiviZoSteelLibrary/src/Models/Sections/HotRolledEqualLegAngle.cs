/*
 * Models a hot-rolled equal-leg angle from leg length h, thickness t and four corner radii. h and
 * t must be positive, the radii non-negative, and all of them finite. GetShape traces the outline
 * as twelve segments, and GetStressPoints builds nine points whose cut-off parts reuse those
 * segments by index. As a result, both the segment order in GetShape and the point order in
 * GetStressPoints must stay fixed, and GetSubPanels in turn picks stress points 1, 3, 5 and 7 by
 * index. When no name is given, one of the form "LE h/t/r1/r2/r3/r4/H" in thousandths is
 * generated, and GetSection parses it; the remaining overrides return closed-form constants.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class HotRolledEqualLegAngle : Section
    {
        /// <summary>
        /// Backing fields written only by the property setters below.
        /// </summary>
        private double _h;
        private double _t;
        private double _r1;
        private double _r2;
        private double _r3;
        private double _r4;


        public HotRolledEqualLegAngle(
            double h = 0.2,
            double t = 0.01,
            double r1 = 0.01,
            double r2 = 0.005,
            double r3 = 0.000,
            double r4 = 0.000,
            string name = "")
            : base(SectionType.HotRolled, name)
        {
            // Each assignment runs its setter's check, so a zero or negative h or t, a negative
            // radius, NaN or infinity throws ArgumentOutOfRangeException. Whether the radii fit
            // together is left to GeometryIsValid.
            this.h = h;
            this.t = t;
            this.r1 = r1;
            this.r2 = r2;
            this.r3 = r3;
            this.r4 = r4;

            if (string.IsNullOrEmpty(name))
            {
                // The defaults give "LE 200/10/10/5/0/0/H", the same form GetSection reads.
                Name = $"LE {Math.Round(h * 1000, 5)}/{Math.Round(t * 1000, 5)}/{Math.Round(r1 * 1000, 5)}/{Math.Round(r2 * 1000, 5)}/{Math.Round(r3 * 1000, 5)}/{Math.Round(r4 * 1000, 5)}/H";
            }
        }

        public HotRolledEqualLegAngle() : this(0.200, 0.01, 0.010, 0.005, 0.000, 0.000, "") { }

        /// <summary>
        /// Depth is the leg length h.
        /// </summary>
        public override double Depth => h;

        public double h
        {
            get => _h;
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _h = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        public double t
        {
            get => _t;
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _t = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary>
        /// Unlike h and t, the radii may be zero, which collapses the matching arc to a single
        /// point.
        /// </summary>
        public double r1
        {
            get => _r1;
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r1 = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        public double r2
        {
            get => _r2;
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r2 = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        public double r3
        {
            get => _r3;
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r3 = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        public double r4
        {
            get => _r4;
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r4 = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Splits strings like "LE 200/10/10/5/0/0/H" into seven slash-separated parts, divides
        /// each number by 1000, and returns null for any other layout. Parsed values outside the
        /// setters' ranges throw from the constructor instead of returning null.
        /// </summary>
        internal static HotRolledEqualLegAngle? GetSection(string name)
        {
            string[] split = name.Split(' ');

            if (split.Length == 2 && split[0].ToUpper() == "LE")
            {
                split = split[1].Split('/');
                if (split.Length == 7
                    && double.TryParse(split[0], out double h)
                    && double.TryParse(split[1], out double t)
                    && double.TryParse(split[2], out double r1)
                    && double.TryParse(split[3], out double r2)
                    && double.TryParse(split[4], out double r3)
                    && double.TryParse(split[5], out double r4)
                    && split[6].ToUpper() == "H")
                {
                    return new(h/1000, t/1000, r1/1000, r2/1000, r3/1000, r4/1000, "");
                }
            }

            return null;

        }

        protected override Geometry.Shape GetShape()
        {
            // The heel sits at the origin, the vertical leg runs along z for 0 ≤ y ≤ t, and the
            // horizontal leg runs along y for 0 ≤ z ≤ t. From these points, r1 rounds the inner
            // corner between the legs, r2 the inner edge of each leg tip, r3 the outer edge of
            // each tip, and r4 the outer heel corner.
            List<Coordinate> coordinates = new()
            {
                new Coordinate(0, r4),
                new Coordinate(0, h - r3),
                new Coordinate(r3, h),
                new Coordinate(t - r2, h),
                new Coordinate(t, h - r2),
                new Coordinate(t, t + r1),
                new Coordinate(t + r1, t),
                new Coordinate(h - r2, t),
                new Coordinate(h, t - r2),
                new Coordinate(h, r3),
                new Coordinate(h - r3, 0),
                new Coordinate(r4, 0),
            };

            // Segment k runs from coordinates[k] to coordinates[k+1], with the last one closing
            // back to point 0; Shape.Lines[k] in GetStressPoints is this k-th segment.
            Geometry.Shape section = new(new List<Line>()
            {
                new StraightLine(coordinates[0], coordinates[1], LineType.ExternalLeft),
                new PositiveArc(coordinates[1], coordinates[2], r3, LineType.ExternalLeftTop),
                new StraightLine(coordinates[2], coordinates[3], LineType.ExternalTop),
                new PositiveArc(coordinates[3], coordinates[4], r2, LineType.ExternalTopRight),
                new StraightLine(coordinates[4], coordinates[5], LineType.ExternalTopRight),
                new NegativeArc(coordinates[5], coordinates[6], r1, LineType.ExternalTopRight),
                new StraightLine(coordinates[6], coordinates[7], LineType.ExternalTopRight),
                new PositiveArc(coordinates[7], coordinates[8], r2, LineType.ExternalTopRight),
                new StraightLine(coordinates[8], coordinates[9], LineType.ExternalRight),
                new NegativeArc(coordinates[9], coordinates[10], r3, LineType.ExternalRightBottom),
                new StraightLine(coordinates[10], coordinates[11], LineType.ExternalBottom),
                new NegativeArc(coordinates[11], coordinates[0], r4, LineType.ExternalBottomLeft)
            }, ShapeType.Filled);

            // GetStressPoints measures from the bounding box of the moved shape, where minY and
            // minZ correspond to y = 0 and z = 0 here.
            section.MoveCenterToCentroid();

            return section;
        }
        /// <summary>
        /// StressPoints[3] and [1] span the outer face of the vertical leg from the level of the
        /// root fillet's end to its tip. StressPoints[5] and [7] span the bottom face of the
        /// horizontal leg from the fillet's end to its tip.
        /// </summary>
        protected override List<ISubPanel>? GetSubPanels()
        {
            return new List<ISubPanel>()
            {
                new OutstandFlange(t, StressPoints[3], StressPoints[1]),
                new OutstandFlange(t, StressPoints[5], StressPoints[7]),
                new AnglePart(h,h,t)
            };
        }

        protected override List<StressPoint> GetStressPoints()
        {
            double minY = Shape.MinY();
            double maxY = Shape.MaxY();
            double minZ = Shape.MinZ();
            double maxZ = Shape.MaxZ();

            ITauMxTCalculator tauMxTCalculator = ITauMxTCalculator.Create(this);


        #region StressPoint 0: Mxmax
            // r2(1 − cos 45°) is how far the 45° point of a radius-r2 arc sits in from its
            // bounding corner; r2 = 0.005 gives about 0.00146. sp0 and sp8 use it to sit on the
            // two tip arcs.
            double yfillet1 = r2 - (Math.Cos(0.25 * Math.PI)*r2);
            double y0 = minY + t - yfillet1;
            double z0 = maxZ - yfillet1;
            // The tip point passes zero for both static-moment arguments.
            StressPoint sp0 = new(y0, z0, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, tauMxTCalculator);
        #endregion

        #region StressPoint 1: Mxmax
            double y1 = minY;
            double z1 = maxZ;
            StressPoint sp1 = new(y1, z1, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, tauMxTCalculator);
        #endregion
            
        #region StressPoint 2: Mxmaxmax + TauMxTmax
            // Cuts across the vertical leg at mid-height, from the outer face to y = minY + t.
            // partTop2 is the part of that leg above the cut, built from the end of Lines[0] and
            // segments 1 to 3, and its shape is passed in place of explicit moments.
            double mid = (maxZ + minZ) / 2;
            Coordinate si11 = new(minY, mid);
            Coordinate si12 = new(minY + t, mid);
            double y2 = minY;
            Shape partTop2 = new(new List<Line>() {
                new StraightLine(si11, Shape.Lines[0].End, LineType.ExternalLeft), // Left
                Shape.Lines[1], //Left-Top
                Shape.Lines[2], // Top
                Shape.Lines[3], // top_right
                new StraightLine(Shape.Lines[3].End, si12, LineType.ExternalRight), // Right
                new StraightLine(si12, si11, LineType.Internal),
            }, ShapeType.Filled);
            StressPoint sp2 = new(y2, mid, t, double.NaN, A, Iy, Iz, It, Iomega, partTop2, tauMxTCalculator, double.NaN);
        #endregion

        #region StressPoint 3: Mxmax
            // z3 is the level where the root fillet meets the inner face, minZ + t + r1. partTop3
            // is the vertical leg above that level: it follows Lines[4] down to z3 and closes
            // straight back to the outer face.
            double z3 = minZ + t + r1;
            Coordinate si21 = new(minY, z3);
            double y3 = minY;
            Shape partTop3 = new(new List<Line>() {
                new StraightLine(si21, Shape.Lines[1].Start, LineType.ExternalLeft), // Left
                Shape.Lines[1], //Left-Top
                Shape.Lines[2], // Top
                Shape.Lines[3], // top_right
                Shape.Lines[4], // right_top
                new StraightLine(Shape.Lines[4].End, si21, LineType.Internal),
            }, ShapeType.Filled);
            StressPoint sp3 = new(y3, z3, t, double.NaN, A, Iy, Iz, It, Iomega, partTop3, tauMxTCalculator, double.NaN);
        #endregion

        #region StressPoint 4: Mxmax
            // Point at the heel. partTop4 is the full-height strip of width t, cut along y = minY
            // + t below the fillet and closed back to the start of Lines[0].
            double z4 = minZ;
            Coordinate si31 = new(minY + t, z4);
            double y4 = minY;
            Shape partTop4 = new(new List<Line>() {
                Shape.Lines[0], //Left
                Shape.Lines[1], //Left-Top
                Shape.Lines[2], // Top
                Shape.Lines[3], // top_right
                Shape.Lines[4], // right_top
                new StraightLine(Shape.Lines[4].End, si31, LineType.Internal),
                new StraightLine(si31, Shape.Lines[0].Start, LineType.Internal),
            }, ShapeType.Filled);
            StressPoint sp4 = new(y4, z4, t, double.NaN, A, Iy, Iz, It, Iomega, partTop4, tauMxTCalculator, double.NaN);
        #endregion

        #region StressPoint 5: Mxmax + TauMxTmax
            // At the bottom face where the fillet ends. partTop5 is everything with y ≤ minY + t +
            // r1, formed by the fillet Lines[5], a vertical cut down to the bottom, and the bottom
            // face back to the heel arc Lines[11].
            double y5 = minY + t + r1;
            double z5 = minZ;
            Coordinate si41 = new(y5, z5);
            Shape partTop5 = new(new List<Line>() {
                Shape.Lines[0], //Left
                Shape.Lines[1], //Left-Top
                Shape.Lines[2], // Top
                Shape.Lines[3], // top_right
                Shape.Lines[4], // right_top
                Shape.Lines[5], // top_right
                new StraightLine(Shape.Lines[5].End, si41, LineType.Internal),
                new StraightLine(si41, Shape.Lines[10].End, LineType.ExternalBottom),
                Shape.Lines[11], // Bottom-Left
            }, ShapeType.Filled);
            StressPoint sp5 = new(y5, z5, t, double.NaN, A, Iy, Iz, It, Iomega, partTop5, tauMxTCalculator, double.NaN);
        #endregion

        #region StressPoint 6: Mxmax + TauMxTmax
            // Midway along the bottom face of the horizontal leg. partTop6 extends partTop5's
            // region along that leg's top face to y6, then cuts down through its thickness.
            double y6 = (minY + maxY) / 2;
            double z6 = z4;
            Coordinate si51 = new(y6, z6);
            Coordinate si52 = new(y6, z6 + t);
            Shape partTop6 = new(new List<Line>() {
                Shape.Lines[0], //Left
                Shape.Lines[1], //Left-Top
                Shape.Lines[2], // Top
                Shape.Lines[3], // top_right
                Shape.Lines[4], // right_top
                Shape.Lines[5], // top_right
                new StraightLine(Shape.Lines[5].End, si52, LineType.ExternalTop),
                new StraightLine(si52, si51, LineType.Internal),
                new StraightLine(si51, Shape.Lines[10].End, LineType.ExternalBottom),
                Shape.Lines[11], // Bottom-Left
            }, ShapeType.Filled);
            StressPoint sp6 = new(y6, z6, t, double.NaN, A, Iy, Iz, It, Iomega, partTop6, tauMxTCalculator, double.NaN);
        #endregion

        #region StressPoint 7: Mzmax
            // Tip of the horizontal leg, matching sp1 on the vertical leg.
            double y7 = maxY;
            double z7 = minZ;
            StressPoint sp7 = new(y7, z7, t, double.NaN, A, Iy, Iz, It, 0, 0, 0, double.NaN, tauMxTCalculator);
        #endregion

        #region StressPoint 8: MzMax
            // The 45° point on the r2 arc at the horizontal leg's tip, matching sp0.
            double y8 = maxY - yfillet1;
            double z8 = minZ + t - yfillet1;
            StressPoint sp8 = new(y8,z8, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, 0, tauMxTCalculator);
        #endregion

            // This order fixes the indices that GetSubPanels reads.
            return new() { sp0, sp1, sp2, sp3, sp4, sp5, sp6, sp7, sp8 };
        }

        /// <summary>
        /// Three checks. The inner face must leave room for both arcs (h ≥ t + r1 + r2), a tip must
        /// fit both its arcs (t ≥ r2 + r3), and r4 must not exceed t + r1. The defaults pass with
        /// margins of 0.175 and 0.005, and 0 ≤ 0.02.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if(h - r2 - r1 - t < 0)
            {
                return false;
            }

            if(t - r2 - r3 < 0)
            {
                return false;
            }

            if(r4 > t+r1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The point where the mid-thickness lines of the two legs cross, t/2 in from the heel in
        /// both directions.
        /// </summary>
        protected override Coordinate GetSharCenter()
        {
            double c_y = Shape.MinY() + t / 2;
            double c_z = Shape.MinZ() + t / 2;

            return new Coordinate(c_y, c_z);
        }

        /// <summary>
        /// Computes (b + h − t)·t³/3 with b = h; the defaults give (0.4 − 0.01)·0.01³/3 = 1.3e-7.
        /// </summary>
        protected override double GetTorsionalConstant()
        {
            double b = h;

            return 1.0/3.0 * (b + h - t) * Math.Pow(t, 3);
        }

        /// <summary>
        /// l1 and l2 run to the mid-thickness line; the defaults give l = 0.195 and
        /// 0.01³/36·2·0.195³ ≈ 4.12e-10.
        /// </summary>
        protected override double GetWarpingConstant()
        {
            double l1 = h - t / 2; 
            double l2 = h - t / 2; 

            return Math.Pow(t, 3)/ 36 * (Math.Pow(l1, 3) + Math.Pow(l2, 3));
        }

        /// <summary>
        /// The factor times (h − t − r2) times t; the defaults give 0.8333·0.185·0.01 ≈ 0.00154.
        /// The weak axis returns the same value because both legs are equal.
        /// </summary>
        protected override double GetStrongAxisShearArea()
        {
            return 0.8333333333333334 * (h - t - r2) * t;
        }

        protected override double GetWeakAxisShearArea()
        {
            return GetStrongAxisShearArea();
        }
    }
}
