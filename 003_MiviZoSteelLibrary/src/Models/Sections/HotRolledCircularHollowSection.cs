/*
 * Models a hot-rolled circular tube from its outer diameter d and wall thickness t, which are both
 * checked on assignment to be finite and positive. When no name is given, a name of the form "CHS
 * d/t/H" is built in thousandths, and GetSection parses that same form back into a section.
 * GetShape draws the ring as four outer and four inner quarter arcs, then calls
 * MoveCenterToCentroid on it. GetStressPoints places 36 points round the outer wall, centred on
 * that shape's bounding box; it computes the first quadrant directly and mirrors the rest. The
 * other overrides return closed-form constants from d, t and A.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class HotRolledCircularHollowSection : DoubleSymmetricSection
    {
        /// <summary>
        /// Backing fields for d and t; only the property setters write them, so both hold finite
        /// positive values.
        /// </summary>
        private double _d;
        private double _t;

        public HotRolledCircularHollowSection(
            double d = 0.12,
            double t = 0.006,
            string name = "")
            : base(SectionType.HotRolled, name)
        {
            // Each assignment runs the setter's check, so zero, negative, NaN or infinite input
            // throws ArgumentOutOfRangeException here; a wall thicker than the radius is not
            // rejected here but left to GeometryIsValid.
            this.d = d;
            this.t = t;

            if (string.IsNullOrEmpty(name))
            {
                // Example: d = 0.12 and t = 0.006 give "CHS 120/6/H"; rounding to five decimals
                // keeps floating-point residue from the multiplication out of the name.
                Name = $"CHS {Math.Round(d * 1000, 5)}/{Math.Round(t * 1000, 5)}/H";
            }
        }

        /// <summary>
        /// Builds the 0.120 by 0.006 default section through the main constructor.
        /// </summary>
        public HotRolledCircularHollowSection() : this(0.120, 0.006, "") { }

        /// <summary>
        /// Overall depth of a tube is its outer diameter.
        /// </summary>
        public override double Depth => d;

        public double d
        {
            get => _d;
            private set
            {
                // Rejects zero, negatives, NaN and positive infinity; negative infinity already
                // fails value > 0.
                if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
                {
                    _d = value;
                } else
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
                if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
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
        /// Accepts strings like "CHS 120/6/H", with the prefix and the trailing H in any case, and
        /// divides both numbers by 1000 (d = 0.12, t = 0.006). Any other layout returns null.
        /// Numbers that parse but are zero or negative still reach the constructor and throw there.
        /// </summary>
        internal static HotRolledCircularHollowSection? GetSection(string name)
        {
            string[] split = name.Split(' ');

            if (split.Length == 2 && split[0].ToUpper() == "CHS")
            {
                split = split[1].Split('/');
                if (split.Length == 3
                    && double.TryParse(split[0], out double d)
                    && double.TryParse(split[1], out double t)
                    && split[2].ToUpper() == "H")
                {
                    return new(d/1000, t/1000);
                }
            }

            return null;

        }

        protected override Geometry.Shape GetShape()
        {
            // The five levels of the bounding square 0..d: outer edge, inner wall, centre, far
            // inner wall and far outer edge.
            List<double> ys = new() { 0, t, d / 2, d - t, d };
            List<double> zs = new() { 0, t, d / 2, d - t, d };

            // Indices 0 to 3 are the outer left, top, right and bottom points; indices 4 to 7 are
            // the same four points on the inner circle.
            List<Coordinate> coordinates = new()
            {
                new Coordinate(ys[0], zs[2]),
                new Coordinate(ys[2], zs[4]),
                new Coordinate(ys[4], zs[2]),
                new Coordinate(ys[2], zs[0]),
                new Coordinate(ys[1], zs[2]),
                new Coordinate(ys[2], zs[3]),
                new Coordinate(ys[3], zs[2]),
                new Coordinate(ys[2], zs[1]),
            };

            // Each group is a closed loop of four quarter arcs running left, top, right, bottom
            // and back, with radius d/2 outside and d/2 − t inside.
            List<List<Line>> lineGroups = new()
            {
                new() 
                {
                    new PositiveArc(coordinates[0], coordinates[1], d/2, LineType.ExternalLeftTop),
                    new PositiveArc(coordinates[1], coordinates[2], d/2, LineType.ExternalTopRight),
                    new NegativeArc(coordinates[2], coordinates[3], d/2, LineType.ExternalRightBottom),
                    new NegativeArc(coordinates[3], coordinates[0], d/2, LineType.ExternalBottomLeft),
                },
                new()
                {
                    new PositiveArc(coordinates[4], coordinates[5], d/2-t, LineType.Internal),
                    new PositiveArc(coordinates[5], coordinates[6], d/2-t, LineType.Internal),
                    new NegativeArc(coordinates[6], coordinates[7], d/2-t, LineType.Internal),
                    new NegativeArc(coordinates[7], coordinates[4], d/2-t, LineType.Internal),
                },
            };

            // The inner loop is attached as a hole of the filled outer loop, leaving the ring.
            Geometry.Shape section = new(lineGroups[0],
                ShapeType.Filled, new List<Geometry.Shape>()
                {
                    new(lineGroups[1],
                        ShapeType.Hole)
                });


            // The shape is drawn in the 0..d square; after this call GetStressPoints works only
            // from the bounding box of the moved shape.
            section.MoveCenterToCentroid();

            return section;
        }

        /// <summary>
        /// A single pipe sub-panel covers the whole wall.
        /// </summary>
        protected override List<ISubPanel>? GetSubPanels()
        {
            return new List<ISubPanel>()
            {
                new Pipe(d, t)
            };
        }
        protected override List<StressPoint> GetStressPoints()
        {
            // The middle of this bounding box is used as the circle centre.
            double minY = Shape.MinY();
            double maxY = Shape.MaxY();
            double minZ = Shape.MinZ();
            double maxZ = Shape.MaxZ();

            ITauMxTCalculator tauMxTCalculator = ITauMxTCalculator.Create(this);

            // 36 divisions give one point every 10°, and index i lies at angle i·10° measured from
            // +y towards +z.
            int part = 36;

            double radius = d / 2;
            double innerRadius = radius - t;

            Coordinate GetCoordinate(int i, double r)
            {
                double y = (minY + maxY) / 2 + Math.Cos(i * 2 * Math.PI / part) * r;
                double z = (minZ + maxZ) / 2 + Math.Sin(i * 2 * Math.PI / part) * r;
                return new Coordinate(y, z);
            }

            // The points at i = 9 (top) and i = 0 (the +y side), on both the outer and inner
            // circles, bound the wall slices of the first quadrant.
            Coordinate center = GetCoordinate(9, radius);
            Coordinate centerInner = GetCoordinate(9, innerRadius);
            Coordinate c1 = GetCoordinate(0, radius);
            Coordinate c1b = GetCoordinate(0, innerRadius);

            List<StressPoint> output = new();

            // For 0 ≤ i ≤ 9, two wall slices are cut at angle i·10°. The first runs from i to the
            // top point and supplies Sy; the second runs from the +y side point to i and supplies
            // Sz. Both values are negated. At i = 9 the first slice has no angular width, and at i
            // = 0 the second has none.
            StressPoint GetStressPointTopRight(int i)
            {
                Coordinate outer = GetCoordinate(i, radius);
                Coordinate inner = GetCoordinate(i, innerRadius);

                Shape shapeTypePositive = new(new List<Line>()
                {
                    new PositiveArc(center, outer, radius, LineType.ExternalTopRight),
                    new StraightLine(outer, inner, LineType.Internal),
                    new PositiveArc(inner, centerInner, innerRadius, LineType.Internal),
                    new StraightLine(centerInner, center, LineType.Internal)
                }, ShapeType.Filled);

                Shape shapeTypeNegative = new(new List<Line>()
                {
                    new PositiveArc(c1, outer, radius, LineType.ExternalTopRight),
                    new StraightLine(outer, inner, LineType.Internal),
                    new PositiveArc(inner, c1b, innerRadius, LineType.Internal),
                    new StraightLine(c1b, c1, LineType.Internal)
                }, ShapeType.Filled);

                return new StressPoint(outer.y, outer.z, t, double.NaN, A, Iy, Iz, It, Iomega, -shapeTypePositive.Sy(), -shapeTypeNegative.Sz(), double.NaN, tauMxTCalculator);
            }
            // Reflects across the vertical through the centre: i = 10..18 reuses output[18 − i],
            // so i = 10 reads point 8 and i = 18 reads point 0.
            StressPoint GetStressPointTopLeft(int i)
            {
                Coordinate outer = GetCoordinate(i, radius);
                int j = 9 - (i - 9);
                var p = output[j];
                // The mirror point's two static moments trade argument slots, and its Sy is
                // negated.
                double sZ = -p.Sy;
                double sY = p.Sz;
                return new(outer.y, outer.z, t, double.NaN, A, Iy, Iz, It, Iomega, sZ, sY, double.NaN, tauMxTCalculator);
            }
            // For i = 19..27, reflects across the horizontal through the centre by reading
            // output[36 − i] (i = 19 reads 17, i = 27 reads 9). Here Sz is negated instead.
            StressPoint GetStressPointBottomLeft(int i)
            {
                Coordinate outer = GetCoordinate(i, radius);
                int j = 18 - (i - 18);
                var p = output[j];
                double sZ = p.Sy;
                double sY = -p.Sz;
                return new(outer.y, outer.z, t, double.NaN, A, Iy, Iz, It, Iomega, sZ, sY, double.NaN, tauMxTCalculator);
            }
            // For i = 28..35, reflects a bottom-left point across the vertical by reading
            // output[54 − i] (i = 28 reads 26, i = 35 reads 19), with the same signs as the
            // top-left case.
            StressPoint GetStressPointBottomRight(int i)
            {
                Coordinate outer = GetCoordinate(i, radius);
                int j = 27 - (i - 27);
                var p = output[j];
                double sZ = -p.Sy;
                double sY = p.Sz;
                return new(outer.y, outer.z, t, double.NaN, A, Iy, Iz, It, Iomega, sZ, sY, double.NaN, tauMxTCalculator);
            }

            // Exactly one point is appended per pass, so output[k] always belongs to index k, and
            // every mirror lookup reads an index below i that is already filled. i = 36 matches no
            // branch, so the list ends with 36 points.
            for (int i = 0; i <= part; i++)
            {
                if( i < 10)
                {
                    output.Add(GetStressPointTopRight(i));
                    continue;
                }

                if( i < 19)
                {
                    output.Add(GetStressPointTopLeft(i));
                    continue;
                }

                if (i < 28)
                {
                    output.Add(GetStressPointBottomLeft(i));
                    continue;
                }

                if (i < 36)
                {
                    output.Add(GetStressPointBottomRight(i));
                    continue;
                }
            }

            return output;

            
        }

        /// <summary>
        /// Fails only when the wall is thicker than the radius; d = 2t still passes, with an inner
        /// radius of zero.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (d - 2 * t < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Thin-wall formula on the mid-wall radius: d = 0.12 and t = 0.006 give R = 0.057 and
        /// 2π·0.057³·0.006 ≈ 6.98e-6.
        /// </summary>
        protected override double GetTorsionalConstant()
        {
            double R = (d - t) / 2;

            return 2 * Math.PI * Math.Pow(R, 3) * t;
        }

        /// <summary>
        /// A circular tube does not warp.
        /// </summary>
        protected override double GetWarpingConstant() => 0;

        /// <summary>
        /// For a ring area A = π(0.06² − 0.054²), 2A/π gives 0.001368; the weak axis returns the
        /// same value because the tube is round.
        /// </summary>
        protected override double GetStrongAxisShearArea()
        {
            return 2 * A / Math.PI;
        }

        protected override double GetWeakAxisShearArea()
        {
            return GetStrongAxisShearArea();
        }
    }
}
