/*
 * Models a welded section with a top flange, two webs and a wider bottom flange that projects past
 * both webs, all dimensions in metres. The constructor checks and stores the dimensions and builds
 * a millimetre name that GetSection can parse back. GetShape draws the outline as four filled
 * parts. Torsion, warping, shear centre, shear areas and stress points all come from one
 * SectionPropertiesService result, which is computed on first use and then cached. The sub-panels
 * index into those stress points.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Extensions;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class HSQSection : Section, IHollowSection
    {
        /// <summary>
        /// Lazily filled cache; the dimensions are get-only, so once computed it cannot go stale.
        /// </summary>
        private SectonPropertiesResult? _sectonPropertiesResult;
        private SectionPropertiesService _sectionPropertiesService = new SectionPropertiesService();
        public HSQSection(double height = 0.25, double topFlangeWidth = 0.2, double bottomFlangeWidth = 0.45, double topFlangeThickness = 0.030, double bottomFlangeThickness = 0.015, double webThickness = 0.006, string name = "") : base(SectionType.Welded, name)
        {
            // Each dimension must be a number above zero and below double.MaxValue, so NaN, zero,
            // negatives and positive infinity throw ArgumentOutOfRangeException naming the
            // parameter. Height runs from the top of the bottom flange to the top of the top
            // flange.
            if (double.IsNaN(height) || height <= 0 || height >= double.MaxValue) throw new System.ArgumentOutOfRangeException(nameof(height), $"'{height}' is not a valid input");
            Height = height;

            if (double.IsNaN(topFlangeWidth) || topFlangeWidth <= 0 || topFlangeWidth >= double.MaxValue) throw new System.ArgumentOutOfRangeException(nameof(topFlangeWidth), $"'{topFlangeWidth}' is not a valid input");
            TopFlangeWidth = topFlangeWidth;

            if (double.IsNaN(bottomFlangeWidth) || bottomFlangeWidth <= 0 || bottomFlangeWidth >= double.MaxValue) throw new System.ArgumentOutOfRangeException(nameof(bottomFlangeWidth), $"'{bottomFlangeWidth}' is not a valid input");
            BottomFlangeWidth = bottomFlangeWidth;

            if (double.IsNaN(topFlangeThickness) || topFlangeThickness <= 0 || topFlangeThickness >= double.MaxValue) throw new System.ArgumentOutOfRangeException(nameof(topFlangeThickness), $"'{topFlangeThickness}' is not a valid input");
            TopFlangeThickness = topFlangeThickness;

            if (double.IsNaN(bottomFlangeThickness) || bottomFlangeThickness <= 0 || bottomFlangeThickness >= double.MaxValue) throw new System.ArgumentOutOfRangeException(nameof(bottomFlangeThickness), $"'{bottomFlangeThickness}' is not a valid input");
            BottomFlangeThickness = bottomFlangeThickness;

            if (double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= double.MaxValue) throw new System.ArgumentOutOfRangeException(nameof(webThickness), $"'{webThickness}' is not a valid input");
            WebThickness = webThickness;

            // Without a name, one is built in millimetres rounded to five decimals; the defaults
            // give HSQ-250:200x450-30/15-6, which is the format GetSection reads.
            if (string.IsNullOrEmpty(name)) Name = $"HSQ-{System.Math.Round(Height * 1000,5)}:{System.Math.Round(TopFlangeWidth * 1000, 5)}x{System.Math.Round(BottomFlangeWidth * 1000, 5)}-{System.Math.Round(TopFlangeThickness * 1000, 5)}/{System.Math.Round(BottomFlangeThickness * 1000, 5)}-{System.Math.Round(WebThickness * 1000, 5)}";
        }

        /// <summary>
        /// An explicit parameterless constructor serves code that needs one, such as a new()
        /// generic constraint, because a constructor whose parameters are all optional does not
        /// count as parameterless.
        /// </summary>
        public HSQSection() : this(0.25,0.2,0.45,0.03,0.015,0.006,"") { }

        /// <summary>
        /// Adds the bottom flange below Height; the defaults give 0.25 + 0.015 = 0.265.
        /// </summary>
        public override double Depth { get => Height + BottomFlangeThickness; }
        public double Height { get; }
        public double TopFlangeWidth { get; }
        public double BottomFlangeWidth { get; }
        public double TopFlangeThickness { get; }
        public double BottomFlangeThickness { get; }
        public double WebThickness { get; }
        /// <summary>
        /// Ap and P treat the box closed by the flanges and webs as a sharp-cornered rectangle
        /// using the mean flange thickness; the defaults give (0.25 - 0.0225) * (0.2 - 0.006) =
        /// 0.044135 and 2 * (0.2275 + 0.194) = 0.843.
        /// </summary>
        public double Ap { get => IHollowSection.GetApRectangularHollowSection(Height, MeanFlangeThickness, TopFlangeWidth, WebThickness,0,0); }
        public double P { get => IHollowSection.GetPRectangularHollowSection(Height, MeanFlangeThickness, TopFlangeWidth, WebThickness, 0, 0); }

        private SectonPropertiesResult? SectonPropertiesResult
        {
            get
            {
                if (_sectonPropertiesResult == null) _sectonPropertiesResult = GetSectionPropertiesResult();
                return _sectonPropertiesResult;
            }
        }
        private double MeanFlangeThickness { get => (TopFlangeThickness + BottomFlangeThickness) / 2; }
        /// <summary>
        /// Splits the name on '-', ':', 'x' and '/' and divides each number by 1000 to get metres.
        /// It returns null when the part count, the HSQ prefix (any case) or any number fails. A
        /// number that parses but is zero still reaches the constructor, which throws instead of
        /// returning null.
        /// </summary>
        internal static HSQSection? GetSection(string name)
        {
            var nameParts = name.Split('-');
            if (nameParts.Length == 4 && nameParts[0].ToUpper() == "HSQ")
            {
                var heights = nameParts[1].Split(':');
                double height;
                if (heights.Length == 2 && double.TryParse(heights[0], out height))
                {
                    heights = heights[1].Split('x');
                    double topFlangeWidth, bottomFlangeWidth;
                    if (heights.Length == 2 && double.TryParse(heights[0], out topFlangeWidth) && double.TryParse(heights[1], out bottomFlangeWidth))
                    {
                        heights = nameParts[2].Split('/');
                        double topFlangeThickness, bottomFlangeThickness, webThickness;

                        if (heights.Length == 2 && double.TryParse(heights[0], out topFlangeThickness) && double.TryParse(heights[1], out bottomFlangeThickness)
                            && double.TryParse(nameParts[3], out webThickness))
                        {
                            return new HSQSection(height / 1000, topFlangeWidth / 1000, bottomFlangeWidth / 1000, topFlangeThickness / 1000, bottomFlangeThickness/1000, webThickness / 1000);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Requires the bottom flange to be wider than the top, the top flange to be wider than two
        /// webs, and Height to exceed the top flange thickness so the webs have a clear length.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (BottomFlangeWidth <= TopFlangeWidth) return false;
            if (TopFlangeWidth <= 2 * WebThickness) return false;
            if (Depth <= TopFlangeThickness + BottomFlangeThickness) return false;

            return true;
        }
        protected override Shape GetShape()
        {

            // The origin is at the bottom-left corner of the bottom flange, and the webs sit
            // symmetrically about webCenter with their outer faces TopFlangeWidth apart. The
            // defaults give xs = 0, 0.125, 0.131, 0.319, 0.325, 0.45 and ys = 0, 0.015, 0.235,
            // 0.265.
            double webCenter = BottomFlangeWidth/2, top = Depth, bottom = 0, topFlangeWMid = TopFlangeWidth/2;
            List<double> xs = [bottom,
                webCenter-topFlangeWMid,
                webCenter-topFlangeWMid+WebThickness,
                webCenter+topFlangeWMid-WebThickness,
                webCenter+topFlangeWMid,
                BottomFlangeWidth];
            List<double> ys = [bottom,BottomFlangeThickness, top - TopFlangeThickness, top];
            // Points 0 to 9 trace the outer corners; points 10 to 13 are inner web corners that
            // split the outline into parts.
            List<Coordinate> coordinates = [new Coordinate(xs[0], ys[0]),
                new Coordinate(xs[0], ys[1]),
                new Coordinate(xs[1], ys[1]),
                new Coordinate(xs[1], ys[3]),
                new Coordinate(xs[2], ys[3]),
                new Coordinate(xs[3], ys[3]),
                new Coordinate(xs[4], ys[3]),
                new Coordinate(xs[4], ys[1]),
                new Coordinate(xs[5], ys[1]),
                new Coordinate(xs[5], ys[0]),
                new Coordinate(xs[2], ys[1]),
                new Coordinate(xs[2], ys[2]),
                new Coordinate(xs[3], ys[2]),
                new Coordinate(xs[3], ys[1])];
            // The four parts do not overlap: the full-width bottom flange, the top flange between
            // the inner web faces, and each web running from the bottom flange up to the top face.
            // Edges facing the enclosed cell or shared with another part are typed Internal.
            List<List<Line>> lineCoordinates =
            [
                [
                new StraightLine(coordinates[0], coordinates[1], LineType.ExternalLeft),
                new StraightLine(coordinates[1], coordinates[2], LineType.ExternalLeft),
                new StraightLine(coordinates[2], coordinates[7], LineType.Internal),
                new StraightLine(coordinates[7], coordinates[8], LineType.ExternalRight),
                new StraightLine(coordinates[8], coordinates[9], LineType.ExternalRight),
                new StraightLine(coordinates[9], coordinates[0], LineType.ExternalBottom),
                ],
                [
                new StraightLine(coordinates[11], coordinates[4], LineType.Internal),
                new StraightLine(coordinates[4], coordinates[5], LineType.ExternalTop),
                new StraightLine(coordinates[5], coordinates[12], LineType.Internal),
                new StraightLine(coordinates[12],coordinates[11], LineType.Internal),
                ],
                [
                new StraightLine(coordinates[2], coordinates[3], LineType.ExternalLeft),
                new StraightLine(coordinates[3], coordinates[4], LineType.ExternalTop),
                new StraightLine(coordinates[4], coordinates[10], LineType.Internal),
                new StraightLine(coordinates[10], coordinates[2], LineType.Internal),
                ],
                [
                new StraightLine(coordinates[13], coordinates[5], LineType.Internal),
                new StraightLine(coordinates[5], coordinates[6], LineType.ExternalTop),
                new StraightLine(coordinates[6], coordinates[7], LineType.ExternalRight),
                new StraightLine(coordinates[7], coordinates[13], LineType.Internal),
                ]
            ];
            // The outer shape has no lines of its own and holds the four parts as children.
            var shape = new Shape([], ShapeType.Filled, [new Shape(lineCoordinates[0], ShapeType.Filled, null), new Shape(lineCoordinates[1], ShapeType.Filled, null), new Shape(lineCoordinates[2], ShapeType.Filled, null),new Shape(lineCoordinates[3], ShapeType.Filled, null)]);
            shape.MoveCenterToCentroid();
            return shape;
        }
        protected override List<StressPoint> GetStressPoints()
        {
            // Stress points come from the cached service result and are converted with a
            // calculator from ITauMxTCalculator.Create(this).
            return SectonPropertiesResult.StressPoints.ConvertToIStressPoint(ITauMxTCalculator.Create(this));
        }
        protected override List<ISubPanel> GetSubPanels()
        {
            // These fixed indices depend on the order and count of points in StressPoints, so any
            // change to that layout has to be mirrored here. Both bottom flange ends are
            // outstands, while the part between the webs is internal.
            ISubPanel topFlange = new InternalPart(TopFlangeThickness, StressPoints[0], StressPoints[2]);
            ISubPanel webLeft = new InternalPart(WebThickness, StressPoints[3], StressPoints[7]);
            ISubPanel webRight = new InternalPart(WebThickness, StressPoints[4], StressPoints[8]);
            ISubPanel bottomLeftFlange = new OutstandFlange(BottomFlangeThickness, StressPoints[10], StressPoints[9]);
            ISubPanel bottomMidFlange = new InternalPart(BottomFlangeThickness, StressPoints[12], StressPoints[14]);
            ISubPanel bottomRightFlange = new OutstandFlange(BottomFlangeThickness, StressPoints[16], StressPoints[17]);

            return [topFlange, webLeft, webRight, bottomLeftFlange, bottomMidFlange, bottomRightFlange];
        }

        protected override double GetTorsionalConstant() => SectonPropertiesResult.TorsionalConstant;
        protected override double GetWarpingConstant() => SectonPropertiesResult.WarpingConstant;
        protected override Coordinate GetSharCenter()
        {
            // y is zero because the outline is symmetric about the vertical line through
            // webCenter; z takes the service's value with its sign flipped.
            var y = 0;
            var z = -SectonPropertiesResult.ShearCenter.Z;
            return new Coordinate(y, z);
        }
        protected override double GetStrongAxisShearArea() => SectonPropertiesResult.StrongAxisShearArea;
        protected override double GetWeakAxisShearArea() => SectonPropertiesResult.WeakAxisShearArea;


        private SectonPropertiesResult GetSectionPropertiesResult()
        {
            // The service receives Depth, not Height, as the overall depth.
            return _sectionPropertiesService.HSQSection(Depth, TopFlangeWidth, BottomFlangeWidth, TopFlangeThickness, BottomFlangeThickness, WebThickness);
        }

    }
}
