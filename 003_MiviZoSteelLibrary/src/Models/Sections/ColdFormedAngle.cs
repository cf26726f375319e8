/*
 * Models a cold-formed L section with a rounded root corner. The constructor checks the dimensions
 * and can build a name; GetSection parses that same name format back into a section. GetShape
 * traces the outline from straight lines and arcs, and GetStressPoints cuts that outline into
 * partial shapes at chosen fibres. GetSubPanels picks stress points by index, so it depends on
 * their order. Torsion, warping and shear-centre values come from a SectionPropertiesService,
 * which is called once and cached in this instance.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class ColdFormedAngle : Section
    {
        /// <summary>
        /// Stays null until SectonPropertiesResult is first read; after that it holds the service
        /// result for this instance.
        /// </summary>
        private SectonPropertiesResult? _sectonPropertiesResult;

        private readonly SectionPropertiesService _sectionPropertiesService = new();

        /// <summary>
        /// Depth, width and thickness must be finite and strictly positive, and the radius finite
        /// and non-negative; infinity fails the &gt;= MaxValue test and NaN is checked separately.
        /// The defaults describe a 100/60/4/8 angle in name units.
        /// </summary>
        public ColdFormedAngle(double depth = 0.100, double width = 0.060, double thickness = 0.004, double innerCornerRadius = 0.008, string name = "") : base(SectionType.ColdFormed, name)
        {
            if (double.IsNaN(depth) || depth <= 0 || depth >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(depth), $"'{depth}' is not a valid input");
            }
            Depth = depth;

            if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(width), $"'{width}' is not a valid input");
            }
            Width = width;

            if (double.IsNaN(thickness) || thickness <= 0 || thickness >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(thickness), $"'{thickness}' is not a valid input");
            }
            Thickness = thickness;

            // Unlike the other inputs, zero is allowed here, which gives a sharp root with only
            // the outer arc of radius Thickness.
            if (double.IsNaN(innerCornerRadius) || innerCornerRadius < 0 || innerCornerRadius >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(innerCornerRadius), $"'{innerCornerRadius}' is not a valid input");
            }
            InnerCornerRadius = innerCornerRadius;

            // The name shows each dimension times 1000, rounded to 5 decimals to drop floating
            // noise; the defaults give "L 100/60/4/8/C". GetSection reads this exact layout back.
            if (string.IsNullOrEmpty(name))
            {
                Name = $"L {Math.Round(depth * 1000, 5)}/{Math.Round(width * 1000, 5)}/{Math.Round(thickness * 1000, 5)}/{Math.Round(innerCornerRadius * 1000, 5)}/C";
            }
        }

        public ColdFormedAngle() : this(0.100, 0.060, 0.004, 0.008, "")
        {
        }

        public override double Depth { get; }

        public double Width { get; }

        public double Thickness { get; }

        public double InnerCornerRadius { get; }

        public double OuterCornerRadius => InnerCornerRadius + Thickness;

        /// <summary>
        /// Defers the service call until a torsion, warping or shear-centre value is first needed,
        /// then reuses it.
        /// </summary>
        private SectonPropertiesResult SectonPropertiesResult => _sectonPropertiesResult ??= GetSectionPropertiesResult();

        /// <summary>
        /// Accepts only "L d/w/t/r/C" (case-insensitive L and C, one space) and divides each number
        /// by 1000, so "L 100/60/4/8/C" gives depth 0.1. Other formats return null, but numbers
        /// that parse and then fail the constructor checks (e.g. a thickness of 0) throw instead.
        /// Parsing uses the current culture's decimal separator.
        /// </summary>
        internal static ColdFormedAngle? GetSection(string name)
        {
            string[] sections = name.Split(' ');

            if (sections.Length == 2 && sections[0].ToUpper() == "L")
            {
                string[] x = sections[1].Split('/');
                if (x.Length == 5)
                {
                    if (double.TryParse(x[0], out double depth) && double.TryParse(x[1], out double width) && double.TryParse(x[2], out double thickness) && double.TryParse(x[3], out double innerCornerRadius) && x[4].ToUpper() == "C")
                    {
                        return new ColdFormedAngle(depth / 1000, width / 1000, thickness / 1000, innerCornerRadius / 1000);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Coordinates are (y, z) with the outer root corner at the origin; the vertical leg spans
        /// y 0..Thickness up to Depth, and the horizontal leg spans z 0..Thickness out to Width.
        /// The list runs up the outer face, across the leg top, down the inner face, round the
        /// inner arc, out to the tip, back along the bottom and round the outer arc.
        /// GetStressPoints refers to Lines[0]..Lines[7] by position, so this order must be kept.
        /// </summary>
        protected override Shape GetShape()
        {
            List<Coordinate> coordinates =
            [
                new(0, (InnerCornerRadius+Thickness)),
                new(0, Depth),
                new(Thickness, Depth),
                new(Thickness, Thickness+InnerCornerRadius),
                new(Thickness+InnerCornerRadius, Thickness),
                new(Width, Thickness),
                new(Width, 0),
                new((InnerCornerRadius+Thickness),0),
            ];

            List<Line> lines =
            [
                new StraightLine(coordinates[0], coordinates[1], LineType.ExternalLeft),
                new StraightLine(coordinates[1], coordinates[2], LineType.ExternalTop),
                new StraightLine(coordinates[2], coordinates[3], LineType.ExternalTopRight),
                new NegativeArc(coordinates[3], coordinates[4], InnerCornerRadius, LineType.ExternalTopRight),
                new StraightLine(coordinates[4], coordinates[5], LineType.ExternalTopRight),
                new StraightLine(coordinates[5], coordinates[6], LineType.ExternalRight),
                new StraightLine(coordinates[6], coordinates[7], LineType.ExternalBottom),
                new NegativeArc(coordinates[7], coordinates[0], (InnerCornerRadius+Thickness), LineType.ExternalBottomLeft)
            ];

            Shape shape = new(lines, ShapeType.Filled);

            // After this the centroid is at the origin, so GetStressPoints takes its positions
            // from the shape's extents rather than from the raw dimensions.
            shape.MoveCenterToCentroid();

            return shape;
        }

        /// <summary>
        /// Indices refer to the list order from GetStressPoints: [3]/[1] are the vertical-leg
        /// corner end and top outer fibre, and [5]/[7] are the horizontal-leg root end and tip
        /// outer fibre.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            return
            [
                new OutstandFlange(Thickness, StressPoints[3], StressPoints[1]),//0
                new OutstandFlange(Thickness, StressPoints[5], StressPoints[7]),//1
                new AnglePart(Depth,Width,Thickness)//2
            ];
        }

        protected override List<StressPoint> GetStressPoints()
        {
            double minY = Shape.MinY();
            double maxY = Shape.MaxY();
            double minZ = Shape.MinZ();
            double maxZ = Shape.MaxZ();

            // One calculator is created and shared by all nine points.
            var spt = ITauMxTCalculator.Create(this);
            //start standard positions
            StressPoint p1 = new(minY + Thickness, maxZ, Thickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, spt);
            StressPoint p2 = new(minY, maxZ, Thickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, spt);

            //for positive flange bending
            double midZ = (maxZ + minZ) / 2;
            // p3 sits on the outer face at mid-height of the bounding box. Its shape is the part
            // of the vertical leg above that height, closed by an internal cut across the
            // thickness.
            MiviZo.Steel.Library.Models.Geometry.Coordinate posRefCoordinate = new(minY, midZ);
            MiviZo.Steel.Library.Models.Geometry.Coordinate posRefCoordinate2 = new(minY + Thickness, midZ);
            var posBendingShape = new Shape(
            [
                new StraightLine(posRefCoordinate, Shape.Lines[0].End, LineType.ExternalLeft),
                Shape.Lines[1],//external top line of the original cross section
                new StraightLine(Shape.Lines[1].End, posRefCoordinate2, LineType.ExternalTopRight),
                new StraightLine(posRefCoordinate2, posRefCoordinate, LineType.Internal),
            ], ShapeType.Filled);
            StressPoint p3 = new(minY, midZ, Thickness, double.NaN, A, Iy, Iz, It, Iomega, posBendingShape, spt);

            // p4 is where the outer root arc meets the flat outer face. Its shape is the vertical
            // leg above a horizontal cut from the inner arc's start to the outer arc's end.
            double cornerEndRefZ = minZ + OuterCornerRadius;
            var cornerEndShape = new Shape(new List<Line>()
            {
                Shape.Lines[0],
                Shape.Lines[1],
                Shape.Lines[2],
                new StraightLine(Shape.Lines[2].End,Shape.Lines[0].Start,LineType.Internal)
            }, ShapeType.Filled);
            StressPoint p4 = new(minY, cornerEndRefZ, Thickness, double.NaN, A, Iy, Iz, It, Iomega, cornerEndShape, spt);

            //for strong axis main bending
            double bottomFlangewebCornerFibersOffset = OuterCornerRadius - Math.Cos(Math.PI / 4) * OuterCornerRadius;
            double strongAxisNegativeYOffset = minY + bottomFlangewebCornerFibersOffset;
            double strongAxisNegativeZOffset = minZ + bottomFlangewebCornerFibersOffset;
            Coordinate strongAxisMainBendingRefCoordinate1 = new(strongAxisNegativeYOffset, strongAxisNegativeZOffset);
            // Moving Thickness inward along the 45-degree diagonal lands on the inner arc, which
            // shares the outer arc's centre. The shape is the half of the section on the
            // vertical-leg side of that diagonal cut.
            Coordinate strongAxisMainBendingRefCoordinate2 = new(strongAxisNegativeYOffset + Math.Cos(Math.PI / 4) * Thickness, strongAxisNegativeZOffset + Math.Cos(Math.PI / 4) * Thickness);
            var strongAxisMainBendingShape = new Shape(new List<Line>()
            {
                new NegativeArc(strongAxisMainBendingRefCoordinate1,Shape.Lines[0].Start, OuterCornerRadius,LineType.ExternalBottomLeft),
                Shape.Lines[0],
                Shape.Lines[1],
                Shape.Lines[2],
                new NegativeArc(Shape.Lines[2].End,strongAxisMainBendingRefCoordinate2,InnerCornerRadius,LineType.ExternalTopRight),
                new StraightLine(strongAxisMainBendingRefCoordinate2,strongAxisMainBendingRefCoordinate1,LineType.Internal)
            }, ShapeType.Filled);
            StressPoint p5 = new(strongAxisNegativeYOffset, strongAxisNegativeZOffset, Thickness, double.NaN, A, Iy, Iz, It, Iomega, strongAxisMainBendingShape, spt);


            //start shear positions
            double weakAxisShearRefY = minY + Thickness + InnerCornerRadius;
            double weakAxisShearRefZ = minZ;
            Coordinate weakAxisShearRefCoordinate = new(weakAxisShearRefY, weakAxisShearRefZ);

            var weakAxisShearShape = new Shape(new List<Line>()
            {
                Shape.Lines[0],
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                new StraightLine(Shape.Lines[3].End,Shape.Lines[7].Start,LineType.Internal),
                Shape.Lines[7],
            }, ShapeType.Filled);
            StressPoint p6 = new(weakAxisShearRefY, weakAxisShearRefZ, Thickness, double.NaN, A, Iy, Iz, It, Iomega, weakAxisShearShape, spt);

            // Mid-width of the bounding box. The shape keeps everything left of a vertical cut
            // there and rebuilds the bottom edge up to that cut.
            double strongAxisShearRefY = (minY + maxY) / 2;
            double strongAxisShearRefZ = minZ;
            Coordinate strongAxisShearRefCoordinate = new(strongAxisShearRefY, strongAxisShearRefZ);
            Coordinate strongAxisShearRefCoordinate2 = new(strongAxisShearRefY, strongAxisShearRefZ + Thickness);
            var strongAxisShearShape = new Shape(new List<Line>()
            {
                Shape.Lines[0],
                Shape.Lines[1],
                Shape.Lines[2],
                Shape.Lines[3],
                new StraightLine(Shape.Lines[3].End,strongAxisShearRefCoordinate2,LineType.ExternalTopRight),
                new StraightLine(strongAxisShearRefCoordinate2,strongAxisShearRefCoordinate,LineType.Internal),
                new StraightLine(strongAxisShearRefCoordinate,Shape.Lines[7].Start,LineType.ExternalBottom),
                Shape.Lines[7],
            }, ShapeType.Filled);
            StressPoint p7 = new(strongAxisShearRefY, strongAxisShearRefZ, Thickness, double.NaN, A, Iy, Iz, It, Iomega, strongAxisShearShape, spt);

            //torsion positions
            StressPoint p8 = new(maxY, minZ, Thickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, double.NaN, spt);

            StressPoint p9 = new(maxY, minZ + Thickness, Thickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, 0, spt);

            // GetSubPanels relies on this order.
            return [p1, p2, p3, p4, p5, p6, p7, p8, p9];
        }

        /// <summary>
        /// Both legs must keep a flat part of positive length after the root corner. For example,
        /// Depth 0.010 with Thickness 0.004 and radius 0.008 gives -0.002 and fails.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (Depth - InnerCornerRadius - Thickness <= 0)
            {
                return false;
            }

            if (Width - InnerCornerRadius - Thickness <= 0)
            {
                return false;
            }
            return true;
        }

        protected override MiviZo.Steel.Library.Models.Geometry.Coordinate GetSharCenter()
        {
            // Both shear-centre coordinates from the service are returned with their signs
            // reversed.
            double y = -SectonPropertiesResult.ShearCenter!.Y;
            double z = -SectonPropertiesResult.ShearCenter!.Z;
            return new(y, z);
        }

        protected override double GetTorsionalConstant()
        {
            return SectonPropertiesResult.TorsionalConstant;
        }

        protected override double GetWarpingConstant()
        {
            return SectonPropertiesResult.WarpingConstant;
        }

        protected override double GetStrongAxisShearArea()
        {
            // Takes 5/6 of the full vertical-leg rectangle; the defaults give 5/6 * 0.004 * 0.1 ≈
            // 0.000333.
            return (5.0 / 6) * Thickness * Depth;
        }

        protected override double GetWeakAxisShearArea()
        {
            // Takes 5/6 of the full horizontal-leg rectangle; the defaults give 5/6 * 0.060 *
            // 0.004 = 0.0002.
            return (5.0 / 6) * Width * Thickness;
        }

        private SectonPropertiesResult GetSectionPropertiesResult()
        {
            // Called only through the lazy SectonPropertiesResult property, so at most once per
            // instance.
            return _sectionPropertiesService.ColdFormedAngle(Depth, Width, Thickness, InnerCornerRadius);
        }
    }
}
