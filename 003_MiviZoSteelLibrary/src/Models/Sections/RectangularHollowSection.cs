/*
 * Models a rectangular hollow steel section with a single wall thickness and rounded outer and
 * inner corners, built from five validated dimensions. GetShape traces the outline and the hole as
 * eight-segment closed paths. The sub-panel and stress-point routines read their extents from that
 * Shape and reach its fillets and sides by fixed segment index, so they depend on the segment
 * order set in GetShape. Stress points are placed round the perimeter using Sy and Sz values
 * computed on pieces of one corner quarter, which are reused with flipped signs at the mirrored
 * points. Torsional, warping and shear-area values come from closed-form expressions in h, b, t
 * and A.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections
{
    /// <summary>
    /// The first Coordinate component spans the width b and is read as y, and the second spans h
    /// and is read as z, so Depth and the h checks refer to the z direction.
    /// </summary>
    public abstract class RectangularHollowSection : DoubleSymmetricSection, IHollowSection
    {
        /// <summary>
        /// These backing fields are written only through the validating private setters below, so
        /// they cannot change after construction.
        /// </summary>
        private double _h;
        private double _b;
        private double _t;
        private double _ro;
        private double _ri;

        /// <summary>
        /// Initializzes a new instance of <see cref="RectangularHollowSection"/>.
        /// </summary>
        protected RectangularHollowSection(double h, double b, double t, double ro, double ri, SectionType type, string name = "")
            : base(type, name)
        {
            // Each assignment goes through its private setter, so a NaN, infinite or out-of-range
            // value throws ArgumentOutOfRangeException before the object exists. The setters do
            // not check the dimensions against each other; GeometryIsValid does that.
            this.h = h;
            this.b = b;
            this.t = t;
            this.ro = ro;
            this.ri = ri;
        }

        /// <summary>
        /// Depth is the outer extent along z, which is the h side.
        /// </summary>
        public override double Depth
        {
            get { return h; }
        }

        public double h
        {
            get { return _h; }
            private set
            {
                // Zero, negatives, positive infinity and NaN all fail this test, and the exception
                // is raised without a parameter name.
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                { _h = value; }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Outer size along the first coordinate (y), with the same strictly positive, finite rule
        /// as h.
        /// </summary>
        public double b
        {
            get { return _b; }
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                { _b = value; }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The one wall thickness used for all four walls, with the same rule as h.
        /// </summary>
        public double t
        {
            get { return _t; }
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                { _t = value; }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary>
        /// External fillet radius
        /// </summary>
        public double ro
        {
            get { return _ro; }
            private set
            {
                // Unlike h, b and t, zero is accepted; the fillet end points then coincide, so
                // with ro = 0 the outer x row in GetShape becomes {0, 0, b, b}.
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                { _ro = value; }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Inner fillet radius; like ro, it may be zero.
        /// </summary>
        public double ri
        {
            get { return _ri; }
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                { _ri = value; }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        public double Ap
        {
            get
            {
                // t is passed in both thickness positions because every wall has the same
                // thickness; the argument order is h, thickness, b, thickness, ro, ri.
                return IHollowSection.GetApRectangularHollowSection(h, t, b, t, ro, ri);
            }
        }

        public double P
        {
            get
            {
                return IHollowSection.GetPRectangularHollowSection(h, t, b, t, ro, ri);
            }
        }

        /// <summary>
        /// Runs GetShape on every call, including the centroid move, so internal callers get a new
        /// Shape from the protected builder.
        /// </summary>
        internal Shape GetNewShape()
        {
            return GetShape();
        }


        /// <summary>
        /// Creates the shape that represents the section.
        /// </summary>
        protected override Shape GetShape()
        {
            // Corner break points along the first coordinate, outer row first, then inner row.
            // With b = 100, t = 10, ro = 20 and ri = 10, the rows are {0, 20, 80, 100} and {10,
            // 20, 80, 90}. Entries 1 and 2 are where the straight sides meet the fillets.
            var x = new List<List<double>>()
            {
                new List<double>() { 0, ro, b - ro, b },
                new List<double>() {0 + t, ri + t, b - ri - t, b - t }
            };
            // The same break points along the second coordinate, using h; with h = 200 the rows
            // are {0, 20, 180, 200} and {10, 20, 180, 190}.
            var y = new List<List<double>>()
            {
                new List<double>() { 0, ro, h - ro, h},
                new List<double>() { 0 + t, ri + t, h - ri - t, h - t}
            };

            // Each contour has eight points. It starts at the lower end of the straight minY side
            // and runs up that side, across the maxZ side, down the maxY side and back along the
            // minZ side. Each consecutive pair bounds either a straight part or a fillet.
            var points = new List<List<Coordinate>>()
            {
                new List<Coordinate>
                {
                    new Coordinate (x[0][0], y[0][1]),
                    new Coordinate (x[0][0], y[0][2]),
                    new Coordinate (x[0][1], y[0][3]),
                    new Coordinate (x[0][2], y[0][3]),
                    new Coordinate (x[0][3], y[0][2]),
                    new Coordinate (x[0][3], y[0][1]),
                    new Coordinate (x[0][2], y[0][0]),
                    new Coordinate (x[0][1], y[0][0])
                },
                new List<Coordinate>
                {
                    new Coordinate (x[1][0], y[1][1]),
                    new Coordinate (x[1][0], y[1][2]),
                    new Coordinate (x[1][1], y[1][3]),
                    new Coordinate (x[1][2], y[1][3]),
                    new Coordinate (x[1][3], y[1][2]),
                    new Coordinate (x[1][3], y[1][1]),
                    new Coordinate (x[1][2], y[1][0]),
                    new Coordinate (x[1][1], y[1][0]),
                }
            };

            // Index 1 is the minY–maxZ fillet, 2 the maxZ side, 3 the maxZ–maxY fillet and 4 the
            // maxY side. GetStressPoints relies on these indices on both the outline and the hole.
            // The first two fillets are PositiveArc and the last two are NegativeArc.
            var lines = new List<List<Line>>()
            {
                new List<Line>()
                {
                    new StraightLine(points[0][0], points[0][1], LineType.ExternalLeft),
                    new PositiveArc(points[0][1], points[0][2], ro, LineType.ExternalLeftTop),
                    new StraightLine(points[0][2], points[0][3], LineType.ExternalTop),
                    new PositiveArc(points[0][3], points[0][4], ro, LineType.ExternalTopRight),
                    new StraightLine(points[0][4], points[0][5], LineType.ExternalRight),
                    new NegativeArc(points[0][5], points[0][6], ro, LineType.ExternalRightBottom),
                    new StraightLine(points[0][6], points[0][7], LineType.ExternalBottom),
                    new NegativeArc(points[0][7], points[0][0], ro, LineType.ExternalBottomLeft),
                },
                new List<Line>()
                {
                    new StraightLine(points[1][0], points[1][1], LineType.Internal),
                    new PositiveArc(points[1][1], points[1][2], ri, LineType.Internal),
                    new StraightLine(points[1][2], points[1][3], LineType.Internal),
                    new PositiveArc(points[1][3], points[1][4], ri, LineType.Internal),
                    new StraightLine(points[1][4], points[1][5], LineType.Internal),
                    new NegativeArc(points[1][5], points[1][6], ri, LineType.Internal),
                    new StraightLine(points[1][6], points[1][7], LineType.Internal),
                    new NegativeArc(points[1][7], points[1][0], ri, LineType.Internal),
                }
            };

            // The inner contour is the single hole sub-shape, which GetStressPoints later reads as
            // SubShapes[0].
            var shp = new Shape(
                lines[0],
                ShapeType.Filled,
                new List<Shape>() {
                    new Shape(lines[1], ShapeType.Hole, null)
                }
            );
            // Later methods take extents from the Shape's MinY, MaxY, MinZ and MaxZ rather than
            // the 0, b, h values above, so they match wherever this move places the outline.
            shp.MoveCenterToCentroid();
            return shp;
        }


        /// <summary>
        /// Get the list of SubPanels that constitute the section.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            // Outer extents of the section's Shape; every panel end point is placed relative to
            // these.
            var minY = Shape.MinY();
            var maxY = Shape.MaxY();
            var minZ = Shape.MinZ();
            var maxZ = Shape.MaxZ();

            // One calculator is created per call and shared by all eight stress points below.
            var tauMxTCalc = ITauMxTCalculator.Create(this);

            // Panel on the maxZ face. Its ends sit at minY + t + ri and maxY − t − ri, the tangent
            // points of the inner fillets, so b = 100, t = 10 and ri = 10 give a span of 60
            // between the ends.
            var left = new InternalPart(
                t,
                new StressPoint(minY + t + ri, maxZ, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc),
                new StressPoint(maxY - t - ri, maxZ, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc)
                );
            // Panel on the minZ face, with the same y limits.
            var right = new InternalPart(
                t,
                new StressPoint(minY + t + ri, minZ, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc),
                new StressPoint(maxY - t - ri, minZ, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc)
                );
            // Panel on the minY face, with ends at the inner fillet tangent points in z: minZ + t
            // + ri and maxZ − t − ri.
            var bottom = new InternalPart(
                t,
                new StressPoint(minY, minZ + t + ri, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc),
                new StressPoint(minY, maxZ - t - ri, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc)
                );
            // Panel on the maxY face, with the same z limits.
            var top = new InternalPart(
                t,
                new StressPoint(maxY, minZ + t + ri, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc),
                new StressPoint(maxY, maxZ - t - ri, t, double.NaN, A, Iy, Iz, It, Iomega, double.NaN, double.NaN, double.NaN, tauMxTCalc)
                );

            // Four panels, each given plate thickness t as its first argument.
            return new List<ISubPanel> { left, right, bottom, top };
        }


        /// <summary>
        /// Get the list of <see cref="StressPoint"/> that are used to check the section.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            var minY = Shape.MinY();
            var maxY = Shape.MaxY();
            var minZ = Shape.MinZ();
            var maxZ = Shape.MaxZ();
            // One calculator is shared by all sixteen stress points.
            var tauMxTCalc = ITauMxTCalculator.Create(this);

            // sp1 and sp2 are the mid-points of the maxZ and maxY faces, and each has a partner
            // one wall thickness inward. The cuts sp1–sp1i and sp2–sp2i bound the maxZ–maxY
            // quarter of the ring, and every piece built below lies inside that quarter.
            var sp1 = new Coordinate((minY + maxY) / 2, maxZ);
            var sp1i = new Coordinate((minY + maxY) / 2, maxZ - t);
            var sp2 = new Coordinate(maxY, (minZ + maxZ) / 2);
            var sp2i = new Coordinate(maxY - t, (minZ + maxZ) / 2);
            // s1 and s1i are the two pieces of that quarter on either side of a cut through (maxY,
            // maxZ − ro), where the outer fillet ends on the maxY face.
            Shape s1, s1i;

            // The outer fillet Lines[3] runs from (maxY − ro, maxZ) to (maxY, maxZ − ro). The
            // inner one runs from (maxY − t − ri, maxZ − t) to (maxY − t, maxZ − t − ri). So this
            // test holds when t + ri > ro; for example, t = 10, ri = 15 and ro = 20 compare maxZ −
            // 25 with maxZ − 20.
            if (Shape.SubShapes[0].Lines[3].End.z < (maxZ - ro))
            {
                // A horizontal cut from the outer fillet end meets the inner fillet at fly1i,
                // whose first coordinate is read from the inner arc at height maxZ − ro.
                var fly1i = new Coordinate(Shape.SubShapes[0].Lines[3].GetY(maxZ - ro), (maxZ - ro));
                // s1 is the part above the cut. It runs from sp1 along the outer maxZ face and
                // fillet, across the cut, back along the inner fillet and inner maxZ face to sp1i,
                // and closes at sp1.
                s1 = new Shape(new List<Line>
                {
                    new StraightLine(sp1, Shape.Lines[3].Start, LineType.ExternalTop),
                    Shape.Lines[3],
                    new StraightLine(Shape.Lines[3].End, fly1i, LineType.Internal),
                    new PositiveArc(fly1i, Shape.SubShapes[0].Lines[3].Start, ((PositiveArc)Shape.SubShapes[0].Lines[3]).Radius, LineType.Internal),
                    new StraightLine(Shape.SubShapes[0].Lines[3].Start, sp1i, LineType.Internal),
                    new StraightLine(sp1i, sp1, LineType.Internal)
                }, ShapeType.Filled);
                // s1i is the part below the cut. It runs down the maxY face to sp2, across to
                // sp2i, up the inner face and round the rest of the inner fillet to fly1i.
                s1i = new Shape(new List<Line>
            {
                new StraightLine(Shape.Lines[4].Start, sp2, LineType.ExternalRight),
                new StraightLine(sp2,sp2i, LineType.Internal),
                new StraightLine(sp2i, Shape.SubShapes[0].Lines[3].End, LineType.Internal),
                new PositiveArc(Shape.SubShapes[0].Lines[3].End, fly1i, ri, LineType.Internal),
                new StraightLine(fly1i, Shape.Lines[4].Start, LineType.Internal),
            }, ShapeType.Filled);
            }
            else
            {
                // When t + ri ≤ ro, the inner fillet ends at or above maxZ − ro. The cut then runs
                // from the outer fillet end straight to the inner fillet end, and s1 keeps the
                // whole inner fillet.
                s1 = new Shape(new List<Line>
                {
                    new StraightLine(sp1, Shape.Lines[3].Start, LineType.ExternalTop),
                    Shape.Lines[3],
                    new StraightLine(Shape.Lines[3].End, Shape.SubShapes[0].Lines[3].End, LineType.Internal),
                    new PositiveArc(Shape.SubShapes[0].Lines[3].End, Shape.SubShapes[0].Lines[3].Start, ((PositiveArc)Shape.SubShapes[0].Lines[3]).Radius, LineType.Internal),
                    new StraightLine(Shape.SubShapes[0].Lines[3].Start, sp1i, LineType.Internal),
                    new StraightLine(sp1i, sp1, LineType.Internal)
                }, ShapeType.Filled);
                // Here s1i has only straight edges, closing through the inner maxY side's start,
                // which is the inner fillet end.
                s1i = new Shape(new List<Line>
            {
                new StraightLine(Shape.Lines[4].Start, sp2, LineType.ExternalRight),
                new StraightLine(sp2,sp2i, LineType.Internal),
                new StraightLine(sp2i, Shape.SubShapes[0].Lines[4].Start, LineType.Internal),
                new StraightLine(Shape.SubShapes[0].Lines[4].Start, Shape.Lines[4].Start, LineType.Internal),
            }, ShapeType.Filled);
            }

            // th sits at the outer fillet end on the maxY face and takes the Sy of the piece above
            // the cut and the Sz of the piece below it.
            var th = new StressPoint(maxY, maxZ - ro, t, double.NaN, A, Iy, Iz, It, Iomega, s1.Sy(), s1i.Sz(), double.NaN, tauMxTCalc);

            // Point at 45° on the outer fillet: each coordinate moves in from the corner by (1 −
            // cos 45°)·ro ≈ 0.293·ro, so ro = 20 gives about 5.86.
            var s3e = new Coordinate(maxY - (1 - Math.Cos(Math.PI / 4)) * ro, maxZ - (1 - Math.Cos(Math.PI / 4)) * ro);
            // Matching 45° point on the inner fillet, whose corner lies t in from both outer
            // faces; s3e–s3i is a diagonal cut across the wall.
            var s3i = new Coordinate(maxY - t - (1 - Math.Cos(Math.PI / 4)) * ri, maxZ - t - (1 - Math.Cos(Math.PI / 4)) * ri);
            // s3 is the piece of the quarter on the maxZ side of the diagonal cut.
            var s3 = new Shape(new List<Line>
            {
                new StraightLine(sp1,Shape.Lines[3].Start, LineType.ExternalTop),
                new PositiveArc( Shape.Lines[3].Start, s3e, ro, LineType.ExternalTopRight),
                new StraightLine(s3e, s3i, LineType.Internal),
                new PositiveArc( s3i, Shape.SubShapes[0].Lines[3].Start, ri, LineType.Internal),
                new StraightLine(Shape.SubShapes[0].Lines[3].Start, sp1i, LineType.Internal),
                new StraightLine(sp1i,sp1, LineType.Internal)
            }, ShapeType.Filled);
            // s3i2 is the piece on the maxY side. It runs from s3e round the rest of the outer
            // fillet and down to sp2, then back up the inner wall to s3i.
            var s3i2 = new Shape(new List<Line>
            {
                new PositiveArc(s3e, Shape.Lines[4].Start, ro, LineType.ExternalTopRight),
                new StraightLine(Shape.Lines[4].Start,sp2, LineType.ExternalRight),
                new StraightLine(sp2,sp2i, LineType.Internal),
                new StraightLine(sp2i, Shape.SubShapes[0].Lines[4].Start, LineType.Internal),
                new PositiveArc(Shape.SubShapes[0].Lines[4].Start, s3i, ri, LineType.Internal),
                new StraightLine(s3i, s3e, LineType.Internal),
            }, ShapeType.Filled);
            // ths takes s3's Sy and s3i2's Sz at the outer 45° point.
            var ths = new StressPoint(s3e.y, s3e.z, t, double.NaN, A, Iy, Iz, It, Iomega, s3.Sy(), s3i2.Sz(), double.NaN, tauMxTCalc);

            // s5 is the outer fillet start on the maxZ face, the same point as Lines[3].Start. The
            // pieces below are split by a cut through it.
            var s5 = new Coordinate(maxY - ro, maxZ);
            Shape s51, s52;
            // The inner fillet starts at y = maxY − t − ri, so this holds when t + ri > ro. In
            // that case the vertical cut at y = maxY − ro crosses the inner fillet at s5i.
            if (Shape.SubShapes[0].Lines[3].Start.y < s5.y)
            {
                var s5i = new Coordinate(s5.y, Shape.SubShapes[0].Lines[3].GetZ(s5.y));
                // s51 is the piece on the sp1 side of the vertical cut.
                s51 = new Shape(new List<Line>
                {
                    new StraightLine(sp1, Shape.Lines[3].Start, LineType.ExternalTop),
                    new StraightLine(Shape.Lines[3].Start, s5i, LineType.Internal),
                    new PositiveArc(s5i, Shape.SubShapes[0].Lines[3].Start, ri, LineType.Internal),
                    new StraightLine(Shape.SubShapes[0].Lines[3].Start, sp1i, LineType.Internal),
                    new StraightLine(sp1i, sp1, LineType.Internal)
                }, ShapeType.Filled);
                // s52 is the rest of the quarter. It includes the whole outer fillet, runs down to
                // sp2 and returns along the inner wall to s5i.
                s52 = new Shape(new List<Line>
                {
                    Shape.Lines[3],
                    new StraightLine(Shape.Lines[3].End, sp2, LineType.ExternalRight),
                    new StraightLine(sp2, sp2i, LineType.Internal),
                    new StraightLine(sp2i, Shape.SubShapes[0].Lines[3].End, LineType.Internal),
                    new PositiveArc(Shape.SubShapes[0].Lines[3].End, s5i, ri, LineType.Internal),
                    new StraightLine(s5i, Shape.Lines[3].Start, LineType.Internal),
                }, ShapeType.Filled);
            }
            else
            {
                // Otherwise the cut runs from the outer fillet start to the inner fillet start,
                // and s51 is a four-sided piece of the maxZ wall.
                s51 = new Shape(new List<Line>
                {
                    new StraightLine(sp1, Shape.Lines[3].Start, LineType.ExternalTop),
                    new StraightLine(Shape.Lines[3].Start, Shape.SubShapes[0].Lines[3].Start, LineType.Internal),
                    new StraightLine(Shape.SubShapes[0].Lines[3].Start, sp1i, LineType.Internal),
                    new StraightLine(sp1i, sp1, LineType.Internal)
                }, ShapeType.Filled);
                // s52 then holds the whole inner fillet.
                s52 = new Shape(new List<Line>
                {
                    Shape.Lines[3],
                    new StraightLine(Shape.Lines[3].End, sp2, LineType.ExternalRight),
                    new StraightLine(sp2, sp2i, LineType.Internal),
                    new StraightLine(sp2i, Shape.SubShapes[0].Lines[3].End, LineType.Internal),
                    new PositiveArc(Shape.SubShapes[0].Lines[3].End, Shape.SubShapes[0].Lines[3].Start, ri, LineType.Internal),
                    new StraightLine(Shape.SubShapes[0].Lines[3].Start, Shape.Lines[3].Start, LineType.Internal),
                }, ShapeType.Filled);
            }
            // ts takes s51's Sy and s52's Sz at the outer fillet start on the maxZ face.
            var ts = new StressPoint(s5.y, s5.z, t, double.NaN, A, Iy, Iz, It, Iomega, s51.Sy(), s52.Sz(), double.NaN, tauMxTCalc);

            // s0u is the whole quarter between the two mid-face cuts.
            var s0u = new Shape(new List<Line>
            {
                new StraightLine(sp1, Shape.Lines[3].Start, LineType.ExternalTop),
                Shape.Lines[3],
                new StraightLine(Shape.Lines[3].End, sp2, LineType.ExternalRight),
                new StraightLine(sp2,sp2i, LineType.Internal),
                new StraightLine(sp2i, Shape.SubShapes[0].Lines[3].End, LineType.Internal),
                new PositiveArc(Shape.SubShapes[0].Lines[3].End, Shape.SubShapes[0].Lines[3].Start, ri, LineType.Internal),
                new StraightLine(Shape.SubShapes[0].Lines[3].Start, sp1i, LineType.Internal),
                new StraightLine(sp1i,sp1, LineType.Internal)
            }, ShapeType.Filled);
            // At the maxZ mid-point the Sy argument is 0.0, and only the whole quarter's Sz is
            // used.
            var tu = new StressPoint(sp1.y, sp1.z, t, double.NaN, A, Iy, Iz, It, Iomega, 0.0, s0u.Sz(), double.NaN, tauMxTCalc);

            // The remaining points mirror the positions above to the other corners and faces and
            // reuse the same piece values. Sy is negated on the minY side and Sz on the minZ side.
            // tdxl is the mirror of ts.
            var sp4 = new Coordinate(minY + ro, maxZ);
            var tdxl = new StressPoint(sp4.y, sp4.z, t, double.NaN, A, Iy, Iz, It, Iomega, -s51.Sy(), s52.Sz(), double.NaN, tauMxTCalc);
            // 45° point on the minY–maxZ fillet, the mirror of s3e.
            var sp4e = new Coordinate(minY + (1 - Math.Cos(Math.PI / 4)) * ro, maxZ - (1 - Math.Cos(Math.PI / 4)) * ro);

            var th23l = new StressPoint(sp4e.y, sp4e.z, t, double.NaN, A, Iy, Iz, It, Iomega, -s3.Sy(), s3i2.Sz(), double.NaN, tauMxTCalc);
            // Outer fillet end on the minY face, the mirror of th's position.
            var spu5 = new Coordinate(minY, maxZ - ro);
            var tui = new StressPoint(spu5.y, spu5.z, t, double.NaN, A, Iy, Iz, It, Iomega, -s1.Sy(), s1i.Sz(), double.NaN, tauMxTCalc);

            // Mid-point of the minY face and its inner partner. The piece s is built directly on
            // the minY–maxZ quarter, bounded by the cuts at sp9 and sp1.
            var sp9 = new Coordinate(minY, (minZ + maxZ) / 2);
            var sp9i = new Coordinate(minY + t, (minZ + maxZ) / 2);
            var s = new Shape(new List<Line>
            {
                new StraightLine(sp9, Shape.Lines[1].Start, LineType.ExternalLeft),
                Shape.Lines[1],
                new StraightLine(Shape.Lines[2].Start, sp1, LineType.ExternalTop),
                new StraightLine(sp1i, sp1, LineType.Internal),
                new StraightLine(sp1i, Shape.SubShapes[0].Lines[2].Start, LineType.Internal),
                new PositiveArc(Shape.SubShapes[0].Lines[1].End, Shape.SubShapes[0].Lines[1].Start, ri, LineType.Internal),
                new StraightLine(Shape.SubShapes[0].Lines[1].Start, sp9i, LineType.Internal),
                new StraightLine(sp9i, sp9, LineType.Internal)
            }, ShapeType.Filled);
            // At the minY mid-point the Sz argument is 0.0 and s's Sy is negated; ty2 uses the
            // same value without negation.
            var ty = new StressPoint(minY, sp9.z, t, double.NaN, A, Iy, Iz, It, Iomega, -s.Sy(), 0.0, double.NaN, tauMxTCalc);

            // Mirror of th to the lower end of the minY face, so both values are negated.
            var s8i = new Coordinate(minY, minZ + ro);
            var tdi = new StressPoint(s8i.y, s8i.z, t, double.NaN, A, Iy, Iz, It, Iomega, -s1.Sy(), -s1i.Sz(), double.NaN, tauMxTCalc);

            // 45° point on the minY–minZ fillet, with both values negated.
            var sp3e = new Coordinate(minY + (1 - Math.Cos(Math.PI / 4)) * ro, minZ + (1 - Math.Cos(Math.PI / 4)) * ro);
            var th14l = new StressPoint(sp3e.y, sp3e.z, t, double.NaN, A, Iy, Iz, It, Iomega, -s3.Sy(), -s3i2.Sz(), double.NaN, tauMxTCalc);

            // Outer fillet end on the minZ face near minY, the mirror of ts in both directions.
            var s7i = new Coordinate(minY + ro, minZ);
            var th34l = new StressPoint(s7i.y, s7i.z, t, double.NaN, A, Iy, Iz, It, Iomega, -s51.Sy(), -s52.Sz(), double.NaN, tauMxTCalc);

            // Mid-point of the minZ face, the mirror of tu with the quarter's Sz negated.
            var s0y = new Coordinate((minY + maxY) / 2, minZ);
            var tyi = new StressPoint(s0y.y, s0y.z, t, double.NaN, A, Iy, Iz, It, Iomega, 0.0, -s0u.Sz(), double.NaN, tauMxTCalc);

            // Outer fillet end on the minZ face near maxY; only Sz is negated.
            var sp10 = new Coordinate(maxY - ro, minZ);
            var th14r = new StressPoint(sp10.y, sp10.z, t, double.NaN, A, Iy, Iz, It, Iomega, s51.Sy(), -s52.Sz(), double.NaN, tauMxTCalc);

            // 45° point on the maxY–minZ fillet.
            var sp11 = new Coordinate(maxY - (1 - Math.Cos(Math.PI / 4)) * ro, minZ + (1 - Math.Cos(Math.PI / 4)) * ro);
            var th12r = new StressPoint(sp11.y, sp11.z, t, double.NaN, A, Iy, Iz, It, Iomega, s3.Sy(), -s3i2.Sz(), double.NaN, tauMxTCalc);

            // Outer fillet end on the maxY face near minZ, the mirror of th with Sz negated.
            var s14e = new Coordinate(maxY, minZ + ro);
            var tzre = new StressPoint(s14e.y, s14e.z, t, double.NaN, A, Iy, Iz, It, Iomega, s1.Sy(), -s1i.Sz(), double.NaN, tauMxTCalc);

            // Mid-point of the maxY face, with the Sz argument 0.0.
            var ty2 = new StressPoint(sp2.y, sp2.z, t, double.NaN, A, Iy, Iz, It, Iomega, s.Sy(), 0.0, double.NaN, tauMxTCalc);
            // The sixteen points are listed in the order met when walking the outer perimeter. The
            // walk starts at the upper end of the maxY face, crosses the maxZ face, goes down the
            // minY face, crosses the minZ face and ends at the maxY mid-point.
            return new List<StressPoint>() { th, ths, ts, tu, tdxl, th23l, tui, ty, tdi, th14l, th34l, tyi, th14r, th12r, tzre, ty2 };

        }


        /// <summary>
        /// Verifies if the section properies are valid taking into account the gemoetric limitations (e.g. h > 2*ro).
        /// </summary>
        protected override bool GeometryIsValid()
        {
            //check for the external fillet
            if ((h - 2 * ro) < 0)
            { return false; }

            //check for the internal fillet
            if ((h - 2 * t - 2 * ri) < 0)
            { return false; }

            //check for the external fillet
            if ((b - 2 * ro) < 0)
            { return false; }

            //check for the internal fillet
            if ((b - 2 * t - 2 * ri) < 0)
            { return false; }

            // Each difference may be exactly zero; for example, h = 2·ro is accepted and leaves no
            // straight outer part on the h sides.
            return true;
        }

        /// <summary>
        /// Single-cell closed-section value on centreline dimensions, 4·Am²/∮ds/t with Am = b2·h2;
        /// the fillet radii are not used. For h = 200, b = 100 and t = 10: b2 = 90, h2 = 190, and
        /// 2·8100·36100/(9 + 19) ≈ 2.09e7.
        /// </summary>
        protected override double GetTorsionalConstant()
        {
            // d1 divides the b2 walls and d the h2 walls; both equal t, so the result equals
            // 2·t·b2²·h2²/(b2 + h2).
            var d = t;
            var d1 = t;
            // Centreline sizes: half a thickness comes off each side, so one full t is removed
            // from the outer size.
            var h2 = h - t;
            var b2 = b - t;
            return 2 * Math.Pow(b2, 2) * Math.Pow(h2, 2) / (b2 / d1 + h2 / d);
        }

        /// <summary>
        /// Thin-walled single-cell box on centreline dimensions, Iω = t·b2²·h2²·(h2 − b2)² / (24·(b2 + h2));
        /// it vanishes for a square section.
        /// </summary>
        protected override double GetWarpingConstant()
        {
            // For h = 200, b = 100 and t = 10: h2 − b2 = 100, giving 10·8100·36100·10000/(24·280)
            // ≈ 4.35e9. Swapping h and b gives the same value.
            var h2 = h - t;
            var b2 = b - t;
            return t * Math.Pow(b2, 2) * Math.Pow(h2, 2) * Math.Pow(h2 - b2, 2) / (24 * (b2 + h2));
        }


        /// <summary>
        /// <see cref="IShearAreas"/>
        /// </summary>
        protected override double GetStrongAxisShearArea()
        {
            // Splits A in proportion to the side lengths: h = 200 and b = 100 give 2/3·A here and
            // 1/3·A for the weak axis. The two shear areas always add up to A.
            return A * h / (b + h);
        }

        /// <summary>
        /// <see cref="IShearAreas"/>
        /// </summary>
        protected override double GetWeakAxisShearArea()
        {
            // Uses b where the strong axis uses h, so with b = h both shear areas equal A/2.
            return A * b / (b + h);
        }
    }
}
