/*
 * Models a cross-section of two identical hot-rolled equal-leg angles placed back to back with a
 * gap, with all lengths in metres. The section can be built from explicit dimensions, from a
 * millimetre name string, or from a standard single angle plus a spacing. The single angle
 * (BaseSection) supplies the outline. GetShape moves it to one side of the gap, mirrors it about
 * the z axis and centres the union on its centroid. Stress points are placed by index into that
 * shape's lines, and sub-panels index into the stress point list, so both orders must stay in
 * step. Shear areas and the torsional constant come from one cached properties-service call.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Data;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class DoubleHotRolledEqualLegAngle : DoubleSection
    {
        /// <summary>
        /// Cache filled on the first read of SectonPropertiesResult. The dimensions are only set in
        /// the constructor, so the cache never needs resetting.
        /// </summary>
        private SectonPropertiesResult? _sectonPropertiesResult;
        private SectionPropertiesService _sectionPropertiesService = new SectionPropertiesService();

        /// <summary>
        /// Backing fields in metres, validated by the property setters below.
        /// </summary>
        private double _h, _t, _r1, _r2, _r3, _r4;

        /// <summary>
        /// Single angle with the same dimensions and an empty name, created last in the
        /// constructor. Shape, validity and shear centre are derived from it.
        /// </summary>
        private readonly HotRolledEqualLegAngle bg;
        /// <summary>
        /// Each dimension goes through its private setter, so an invalid value throws
        /// ArgumentOutOfRangeException before spacing is checked or the base angle is built.
        /// </summary>
        public DoubleHotRolledEqualLegAngle(double h = 200e-3, double t = 10e-3,
                                            double r1 = 10e-3, double r2 = 5e-3, double r3 = 0, double r4 = 0, double spacing = 25e-3, string name = "") : base(SectionType.HotRolled, name)
        {
            this.h = h;
            this.t = t;
            this.r1 = r1;
            this.r2 = r2;
            this.r3 = r3;
            this.r4 = r4;
            // A spacing of zero is accepted, which leaves the two angles touching. NaN, negatives
            // and infinity are rejected.
            if (double.IsNaN(spacing) || spacing < 0 || spacing >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(spacing), $"'{spacing}' is not a valid input");
            }

            Spacing = spacing;

            if (string.IsNullOrEmpty(name))
            {
                // Builds the name in millimetres, rounded to 5 decimals. For h=0.2, t=0.01,
                // r1=0.01, r2=0.005, r3=r4=0 and spacing 0.025 it gives "2x LE
                // 200/10/10/5/0/0/25/H", the form GetSection parses back.
                Name = $"2x LE {Math.Round(h * 1000, 5)}/{Math.Round(t * 1000, 5)}/{Math.Round(r1 * 1000, 5)}/{Math.Round(r2 * 1000, 5)}/{Math.Round(r3 * 1000, 5)}/{Math.Round(r4 * 1000, 5)}/{Math.Round(spacing * 1000, 5)}/H";
            }

            bg = new HotRolledEqualLegAngle(h, t, r1, r2, r3, r4, "");
        }

        /// <summary>
        /// Parameterless form with radii 8/12/6/6 mm, which differ from the optional defaults of
        /// the main constructor.
        /// </summary>
        public DoubleHotRolledEqualLegAngle() : this(200e-3, 10e-3, 8e-3, 12e-3, 6e-3, 6e-3, 25e-3, "")
        {
        }

        /// <summary>
        /// Copies every dimension from the base angle. It names the section "2x {base
        /// name}/{spacing in mm, unrounded}", which is the form GetSectionByStandardSection reads.
        /// </summary>
        public DoubleHotRolledEqualLegAngle(HotRolledEqualLegAngle baseSection, double spacing = 25e-3) :
            this(baseSection.h, baseSection.t, baseSection.r1, baseSection.r2, baseSection.r3, baseSection.r4, spacing, $"2x {baseSection.Name}/{spacing * 1000}")
        {
        }

        public override double Depth => h;

        /// <summary>
        /// Leg length, which must be strictly positive and finite. The thickness t follows the same
        /// rule, while the radii below also accept zero.
        /// </summary>
        public double h
        {
            get { return _h; }
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _h = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        public double t
        {
            get { return _t; }
            private set
            {
                if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _t = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        public double r1
        {
            get { return _r1; }
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r1 = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        public double r2
        {
            get { return _r2; }
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r2 = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        public double r3
        {
            get { return _r3; }
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r3 = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        public double r4
        {
            get { return _r4; }
            private set
            {
                if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
                {
                    _r4 = value;
                    return;
                }
                throw new ArgumentOutOfRangeException();
            }
        }

        public override HotRolledEqualLegAngle BaseSection => bg;

        /// <summary>
        /// Calls the properties service only on first access and reuses the result for the shear
        /// areas and the torsional constant.
        /// </summary>
        private SectonPropertiesResult SectonPropertiesResult
        {
            get
            {
                if (_sectonPropertiesResult == null)
                {
                    _sectonPropertiesResult = GetSectionPropertiesResult();

                }
                return _sectonPropertiesResult;
            }
        }

        /// <summary>
        /// Parses the form "2x LE h/t/r1/r2/r3/r4/spacing/H", matching prefixes and suffix
        /// case-insensitively. It needs exactly three space-separated words and eight
        /// slash-separated fields, and converts millimetres to metres. Any other shape, or any
        /// number that fails to parse, returns null. A value that parses but breaks a setter rule
        /// still throws from the constructor.
        /// </summary>
        internal static DoubleHotRolledEqualLegAngle? GetSection(string name)
        {
            var nameParts = name.Split(' ');
            if (nameParts.Length == 3 && nameParts[0].ToUpper() == "2X" && nameParts[1].ToUpper() == "LE")
            {
                var parts = nameParts[2].Split('/');

                if (parts.Length == 8 &&
                    double.TryParse(parts[0], out var h) && double.TryParse(parts[1], out var t) &&
                    double.TryParse(parts[2], out var r1) && double.TryParse(parts[3], out var r2) &&
                    double.TryParse(parts[4], out var r3) && double.TryParse(parts[5], out var r4) &&
                    double.TryParse(parts[6], out var spacing) && parts[7].ToUpper() == "H")
                {
                    return new DoubleHotRolledEqualLegAngle(h / 1000, t / 1000, r1 / 1000, r2 / 1000, r3 / 1000, r4 / 1000, spacing / 1000, "");
                }
            }

            return null;
        }

        /// <summary>
        /// Parses "2x {standard name}/{spacing in mm}". A standard name containing a space or slash
        /// breaks the split and returns null.
        /// </summary>
        internal static DoubleHotRolledEqualLegAngle? GetSectionByStandardSection(string name, ISectionData standardSectionData)
        {
            var nameParts = name.Split(' ');
            if (nameParts.Length == 2 && nameParts[0].ToUpper() == "2X")
            {
                var parts = nameParts[1].Split('/');
                string standardSection = parts[0];

                // Case-insensitive lookup by name. The first match is taken, or null when there is
                // none.
                var possibleBaseSections = standardSectionData.All.Find(item => item.Name.ToLower() == standardSection.ToLower());

                if (possibleBaseSections is not null)
                {
                    // The match must be an equal-leg angle and the text must carry exactly one
                    // spacing field. Otherwise the result is null.
                    if (possibleBaseSections is HotRolledEqualLegAngle baseSection && parts.Length == 2 &&
                        double.TryParse(parts[1], out var spacing))
                    {
                        return new DoubleHotRolledEqualLegAngle(baseSection, spacing / 1000);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The pair is valid only when the single angle's own geometry is valid and the spacing is
        /// not negative.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid)
            {
                return false;
            }

            if (Spacing < 0)
            {
                return false;
            }

            return true;
        }

        protected override Shape GetShape()
        {
            // Moves the angle so that its smallest y lands at Spacing/2. For example, a base MinY
            // of -0.015 with a spacing of 0.025 gives an offset of 0.0275. A negative offset would
            // push the angle across the mirror axis, so it throws.
            double verticalOffset = Spacing / 2 - BaseSection.Shape.MinY();
            if (verticalOffset < 0)
            {
                throw new InvalidOperationException($"VerticalOffset of '{Spacing}' is not valid for the given BaseSection. It must be greater than or equal to {BaseSection.Shape.MinY()}");
            }

            // The right-hand angle's lines come first in the combined shape, and GetStressPoints
            // relies on Lines[0]–Lines[5] belonging to it.
            var toper = new Shape(BaseSection.Shape.Lines, ShapeType.Filled).Copy(verticalOffset, 0);
            // The mirror about the z axis places the second angle at negative y, leaving a gap of
            // exactly Spacing between the inner faces.
            var bottom = toper.MirrorShapeAroundZAxis();

            var shapes = new List<Shape>();
            shapes.AddRange(toper.SubShapes);
            shapes.AddRange(bottom.SubShapes);

            var joinedLines = new List<Line>();
            joinedLines.AddRange(toper.Lines);
            joinedLines.AddRange(bottom.Lines);

            // Sub-shapes of both halves are kept alongside the joined outline.
            var fullShape = new Shape(joinedLines, ShapeType.Filled, shapes);
            // By symmetry the centroid's y stays 0 after this move, so the inner faces sit at
            // ±Spacing/2, which GetStressPoints uses as ±m.
            fullShape.MoveCenterToCentroid();

            return fullShape;
        }

        /// <summary>
        /// y is 0 because the section is symmetric about the z axis. z is taken unchanged from the
        /// single angle's shear centre.
        /// </summary>
        protected override Coordinate GetSharCenter()
        {
            double y = 0;
            double z = BaseSection.ShearCenter.z;

            return new Coordinate(y, z);
        }

        /// <summary>
        /// Places points on the right angle, then mirrors them to negative y. The list order is
        /// fixed because GetSubPanels reads indices 1, 3, 5, 7, 10, 12, 14 and 16.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            // Bounding box of the full, centroid-centred shape: a and b are the extreme y values,
            // and c and d are the extreme z values.
            double a = Shape.MinY();
            double b = Shape.MaxY();
            double c = Shape.MinZ();
            double d = Shape.MaxZ();
            // y of the inner, back face of the right-hand angle.
            var m = Spacing / 2;

            // The torsion shear calculator is built from the single angle, not the pair.
            ITauMxTCalculator tauMxTCalculator = ITauMxTCalculator.Create(BaseSection);


            //Points
            var i4 = r2 - Math.Cos(Math.PI / 4) * r2;
            // i4 = r2·(1−cos45°) steps in from the bounding corner to the 45° point of the toe
            // radius. For r2 = 5 mm, i4 ≈ 1.464 mm, placing p01 on the rounded top toe of the
            // upright leg.
            double yP18 = m + t - i4;
            double zP18 = d - i4;
            StressPoint p01 = new(yP18, zP18, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, tauMxTCalculator);

            // Top corner of the upright leg on the inner face.
            double yP1 = m;
            double zP1 = d;
            var p1 = new StressPoint(yP1, zP1, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, tauMxTCalculator);

            double zP2 = 0;
            var v2 = new Coordinate(m, zP2);
            var v3 = new Coordinate(m + t, zP2);
            double yP3 = m;
            var shape3 = new Shape(new List<Line>
            {
                new StraightLine(v2, Shape.Lines[0].End, LineType.ExternalLeft),
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                new StraightLine(Shape.Lines[3].End, v3, LineType.ExternalRight),
                new StraightLine(v3, v2, LineType.Internal)
            }, ShapeType.Filled);

            var p3 = new StressPoint(yP3, zP2, t, double.NaN, A, Iy, Iz, It, Iomega, shape3, tauMxTCalculator, double.NaN);

            double zP4 = c + t + r1;
            var v4 = new Coordinate(m, zP4);
            double yP4 = m;
            var shape4 = new Shape(new List<Line>
            {
                new StraightLine(v4, Shape.Lines[1].Start, LineType.ExternalLeft),
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                Shape.Lines[4],
                new StraightLine(Shape.Lines[4].End, v4, LineType.Internal)
            }, ShapeType.Filled);
            var p4 = new StressPoint(yP4, zP4, t, double.NaN, A, Iy, Iz, It, Iomega, shape4, tauMxTCalculator, double.NaN);

            double zP5 = c;
            var v5 = new Coordinate(m + t, zP5);
            double yP5 = m;
            var shape5 = new Shape(new List<Line>
            {
                Shape.Lines[0],
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                Shape.Lines[4],
                new StraightLine(Shape.Lines[4].End, v5, LineType.Internal),
                new StraightLine(v5, Shape.Lines[0].Start, LineType.Internal),
            }, ShapeType.Filled);
            var p5 = new StressPoint(yP5, zP5, t, double.NaN, A, Iy, Iz, It, Iomega, shape5, tauMxTCalculator, double.NaN);

            // Bottom face where the root radius ends on the horizontal leg, m+t+r1 from the axis.
            double yP6 = m + t + r1;
            double zP6 = c;
            var v6 = new Coordinate(yP6, zP6);
            var shape6 = new Shape(new List<Line>
            {
                Shape.Lines[0],
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                Shape.Lines[4],
                Shape.Lines[5],
                new StraightLine(Shape.Lines[5].End, v6, LineType.Internal),
                new StraightLine(v6, Shape.Lines[0].Start, LineType.ExternalBottom),
            }, ShapeType.Filled);
            var p6 = new StressPoint(yP6, zP6, t, double.NaN, A, Iy, Iz, It, Iomega, shape6, tauMxTCalculator, double.NaN);

            // Midpoint of the horizontal leg. The cut v7–v8 spans its full thickness t from the
            // bottom face.
            double yP7 = (m + b) / 2;
            double zP7 = c;
            var v7 = new Coordinate(yP7, zP7);
            var v8 = new Coordinate(yP7, zP7 + t);
            var shape7 = new Shape(new List<Line>
            {
                Shape.Lines[0],
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                Shape.Lines[4],
                Shape.Lines[5],
                new StraightLine(Shape.Lines[5].End, v8, LineType.ExternalTop),
                new StraightLine(v8, v7, LineType.Internal),
                new StraightLine(v7, Shape.Lines[0].Start, LineType.ExternalBottom),
            }, ShapeType.Filled);
            var p7 = new StressPoint(yP7, zP7, t, double.NaN, A, Iy, Iz, It, Iomega, shape7, tauMxTCalculator, double.NaN);
            // Bottom corner of the horizontal leg's toe. Zero is passed in the slot where other
            // points pass Iomega.
            double yP10 = b;
            double zP10 = c;
            var p10 = new StressPoint(yP10, zP10, t, double.NaN, A, Iy, Iz, It, 0, 0, 0, double.NaN, tauMxTCalculator);
            // Same 45° toe-radius step as i4, applied to the top edge of the horizontal leg's
            // rounded toe.
            var i13 = r2 - Math.Cos(Math.PI / 4) * r2;
            double yP13 = b - i13;
            double zP13 = zP10 + t - i13;
            var p13 = new StressPoint(yP13, zP13, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, 0, tauMxTCalculator);
            // p14 and p15 mirror p01 and p1 onto the left angle by negating y.
            var p14 = new StressPoint(-m - t + i4, zP18, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, tauMxTCalculator);
            var p15 = new StressPoint(-m, zP1, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, tauMxTCalculator);

            // Each cut shape is mirrored about the z axis so that the left-angle points get
            // matching part areas.
            double YP3 = -m;
            shape3 = shape3.MirrorShapeAroundZAxis();
            var p3_2 = new StressPoint(YP3, zP2, t, double.NaN, A, Iy, Iz, It, Iomega, shape3, tauMxTCalculator, double.NaN);

            double YP4 = -m;
            shape4 = shape4.MirrorShapeAroundZAxis();
            var p4_2 = new StressPoint(YP4, zP4, t, double.NaN, A, Iy, Iz, It, Iomega, shape4, tauMxTCalculator, double.NaN);

            double YP5 = -m;
            shape5 = shape5.MirrorShapeAroundZAxis();
            var p5_2 = new StressPoint(YP5, zP5, t, double.NaN, A, Iy, Iz, It, Iomega, shape5, tauMxTCalculator, double.NaN);

            double YP6 = -m - t - r1;
            shape6 = shape6.MirrorShapeAroundZAxis();
            var p6_2 = new StressPoint(YP6, zP6, t, double.NaN, A, Iy, Iz, It, Iomega, shape6, tauMxTCalculator, double.NaN);

            // Midpoint of the left horizontal leg, between the inner face -m and the far edge a.
            double YP7 = (-m + a) / 2;
            shape7 = shape7.MirrorShapeAroundZAxis();
            var p7_2 = new StressPoint(YP7, zP7, t, double.NaN, A, Iy, Iz, It, Iomega, shape7, tauMxTCalculator, double.NaN);
            var p10_2 = new StressPoint(a, zP10, t, double.NaN, A, Iy, Iz, It, 0, 0, 0, double.NaN, tauMxTCalculator);
            var p13_2 = new StressPoint(a + i13, zP13, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, 0, tauMxTCalculator);
            // Indices 0–8 belong to the right angle and 9–17 to its mirror. Reordering this list
            // changes which points GetSubPanels pairs.
            return new List<StressPoint>
            {
               p01, p1, p3, p4, p5, p6, p7, p10, p13,
               p14, p15, p3_2, p4_2, p5_2, p6_2, p7_2, p10_2, p13_2
            };
        }

        protected override double GetStrongAxisShearArea()
        {
            return SectonPropertiesResult.StrongAxisShearArea;
        }

        protected override double GetWeakAxisShearArea()
        {
            return SectonPropertiesResult.WeakAxisShearArea;
        }

        /// <summary>
        /// Each angle gives two outstand legs and one AnglePart. The upright leg runs from index 3
        /// (p4, above the root radius) to index 1 (p1, top). The horizontal leg runs from index 5
        /// (p6) to index 7 (p10, toe). Indices 12/10 and 14/16 are the mirrored counterparts.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            return new List<ISubPanel>
            {
               new OutstandFlange(t, StressPoints[3], StressPoints[1]),
               new OutstandFlange(t, StressPoints[5], StressPoints[7]),
               new AnglePart(Depth,Depth,t),

               new OutstandFlange(t, StressPoints[12], StressPoints[10]),
               new OutstandFlange(t, StressPoints[14], StressPoints[16]),
               new AnglePart(Depth,Depth,t),

            };
        }

        protected override double GetTorsionalConstant() =>
           SectonPropertiesResult.TorsionalConstant;


        /// <summary>
        /// Both legs are passed as Depth because the legs are equal, and the thickness t is used
        /// for each.
        /// </summary>
        private SectonPropertiesResult GetSectionPropertiesResult()
        {
            return _sectionPropertiesService.DoubleWeldedAngle(Depth, Depth, t, t, Spacing);
        }
    }
}
