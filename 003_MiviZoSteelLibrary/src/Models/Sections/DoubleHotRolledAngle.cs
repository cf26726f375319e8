/*
 * Models a pair of identical hot-rolled angles placed back to back with a gap, built from eight
 * dimensions in metres or parsed from a name. The constructor validates the dimensions and builds
 * the single angle used as BaseSection. When no name is given, it writes one in millimetres that
 * GetSection can parse back. GetShape places the angle and its mirror image on either side of the
 * z axis and centres the result on its centroid. GetStressPoints then indexes that shape's lines,
 * and GetSubPanels indexes the returned stress point list, so both orders must stay in step. Shear
 * areas and the torsional constant come from a property service result that is computed on first
 * use and then cached.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Data;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Extentions;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections
{
    /// <summary>
    /// The geometry is symmetric about the z axis; GetShape, GetSharCenter and the mirrored stress
    /// points 10 to 18 all depend on that.
    /// </summary>
    public class DoubleHotRolledAngle : DoubleSection
    {
        /// <summary>
        /// Single angle with the same dimensions but no spacing; it supplies the shape, the
        /// geometry check, the shear centre z and the torsion calculator for the pair.
        /// </summary>
        private readonly HotRolledAngle bf;

        private readonly SectionPropertiesService _sectionPropertiesService = new();
        /// <summary>
        /// Filled lazily by SectonPropertiesResult; every dimension is get-only and set in the
        /// constructor, so the cached result cannot go stale.
        /// </summary>
        private SectonPropertiesResult? _sectonPropertiesResult;

        /// <summary>
        /// Lengths are in metres. Depth, width and both thicknesses must be positive, while the
        /// three radii and the spacing may be zero. NaN or any value at or above double.MaxValue
        /// throws ArgumentOutOfRangeException, and the remaining parameters are then not checked.
        /// </summary>
        public DoubleHotRolledAngle(double depth = 0.200, double width = 0.100, double verticalFlangeThickness = 0.010, double hoizontalFlangeThickness = 0.008, double rootFilletRadius = 0.012, double verticalFlangeToeRadius = 0.006, double hoizontalFlangeToeRadius = 0.006, double spacing = 0.025, string name = "") : base(SectionType.HotRolled, name)
        {
            if (double.IsNaN(depth) || depth <= 0 || depth >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(depth), $"'{depth}' is not a valid input");
            Depth = depth;

            if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(width), $"'{width}' is not a valid input");
            Width = width;

            if (double.IsNaN(verticalFlangeThickness) || verticalFlangeThickness <= 0 || verticalFlangeThickness >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(verticalFlangeThickness), $"'{verticalFlangeThickness}' is not a valid input");
            VerticalFlangeThickness = verticalFlangeThickness;

            if (double.IsNaN(hoizontalFlangeThickness) || hoizontalFlangeThickness <= 0 || hoizontalFlangeThickness >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(hoizontalFlangeThickness), $"'{hoizontalFlangeThickness}' is not a valid input");
            HoizontalFlangeThickness = hoizontalFlangeThickness;

            if (double.IsNaN(rootFilletRadius) || rootFilletRadius < 0 || rootFilletRadius >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(rootFilletRadius), $"'{rootFilletRadius}' is not a valid input");
            RootFilletRadius = rootFilletRadius;

            if (double.IsNaN(verticalFlangeToeRadius) || verticalFlangeToeRadius < 0 || verticalFlangeToeRadius >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(verticalFlangeToeRadius), $"'{verticalFlangeToeRadius}' is not a valid input");
            VerticalFlangeToeRadius = verticalFlangeToeRadius;

            if (double.IsNaN(hoizontalFlangeToeRadius) || hoizontalFlangeToeRadius < 0 || hoizontalFlangeToeRadius >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(hoizontalFlangeToeRadius), $"'{hoizontalFlangeToeRadius}' is not a valid input");
            HoizontalFlangeToeRadius = hoizontalFlangeToeRadius;

            if (double.IsNaN(spacing) || spacing < 0 || spacing >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(spacing), $"'{spacing}' is not a valid input");
            Spacing = spacing;

            // The generated name is in millimetres, rounded to five decimals, with a trailing H.
            // For example, the defaults give 2x L 200/100/10/8/12/6/6/25/H, which is exactly the
            // form GetSection parses.
            if (string.IsNullOrEmpty(name))
                Name = $"2x L {Math.Round(depth * 1000, 5)}/{Math.Round(width * 1000, 5)}/{Math.Round(verticalFlangeThickness * 1000, 5)}/{Math.Round(hoizontalFlangeThickness * 1000, 5)}/{Math.Round(rootFilletRadius * 1000, 5)}/{Math.Round(verticalFlangeToeRadius * 1000, 5)}/{Math.Round(hoizontalFlangeToeRadius * 1000, 5)}/{Math.Round(spacing * 1000, 5)}/H";

            // Built only after every check has passed, so invalid input never reaches
            // HotRolledAngle; the spacing is not part of the single angle.
            bf = new(depth, width, verticalFlangeThickness, hoizontalFlangeThickness, rootFilletRadius, verticalFlangeToeRadius, hoizontalFlangeToeRadius);
        }

        /// <summary>
        /// Uses the default dimensions; spacing falls back to 0.025 and the name is generated.
        /// </summary>
        public DoubleHotRolledAngle() : this(0.200, 0.100, 0.010, 0.008, 0.012, 0.006, 0.006) { }

        /// <summary>
        /// Names the pair 2x, then the angle's own name, a slash and the spacing in millimetres;
        /// this is the form GetSectionByStandardSection parses. For example, spacing 0.025 appends
        /// /25.
        /// </summary>
        public DoubleHotRolledAngle(HotRolledAngle baseSection, double spacing = 0.025) : this(baseSection.Depth, baseSection.Width, baseSection.VerticalFlangeThickness, baseSection.HoizontalFlangeThickness, baseSection.RootFilletRadius, baseSection.VerticalFlangeToeRadius, baseSection.HoizontalFlangeToeRadius, spacing, $"2x {baseSection.Name}/{spacing * 1000}") { }

        public override double Depth { get; }

        public double Width { get; }
        public double VerticalFlangeThickness { get; }
        public double HoizontalFlangeThickness { get; }
        public double RootFilletRadius { get; }
        public double VerticalFlangeToeRadius { get; }
        public double HoizontalFlangeToeRadius { get; }

        public override HotRolledAngle BaseSection => bf;

        /// <summary>
        /// Computed on first access and then reused for the shear areas and torsional constant.
        /// </summary>
        private SectonPropertiesResult SectonPropertiesResult => _sectonPropertiesResult ??= GetSectionPropertiesResult();

        /// <summary>
        /// Accepts three space-separated words: 2X and L, compared case-insensitively, then nine
        /// slash-separated parts, which are eight numbers in millimetres followed by H. The numbers
        /// are parsed with double.TryParse in the current culture and divided by 1000. Any other
        /// shape of input returns null, but parsable yet invalid values, such as a zero depth,
        /// throw from the constructor instead.
        /// </summary>
        internal new static DoubleHotRolledAngle? GetSection(string name)
        {
            var nameParts = name.Split(' ');

            if (nameParts.Length == 3 && nameParts[0].ToUpper() == "2X" && nameParts[1].ToUpper() == "L")
            {
                nameParts = nameParts[2].Split('/');

                if (nameParts.Length == 9 && double.TryParse(nameParts[0], out var depth) && double.TryParse(nameParts[1], out var width) && double.TryParse(nameParts[2], out var verticalFlangeThickness) && double.TryParse(nameParts[3], out var hoizontalFlangeThickness) && double.TryParse(nameParts[4], out var rootFilletRadius) && double.TryParse(nameParts[5], out var verticalFlangeToeRadius) && double.TryParse(nameParts[6], out var hoizontalFlangeToeRadius) && double.TryParse(nameParts[7], out var spacing) && nameParts[8].ToUpper() == "H")
                    return new(depth / 1000, width / 1000, verticalFlangeThickness / 1000, hoizontalFlangeThickness / 1000, rootFilletRadius / 1000, verticalFlangeToeRadius / 1000, hoizontalFlangeToeRadius / 1000, spacing / 1000);
            }

            return default;
        }

        /// <summary>
        /// Accepts 2X followed by one word of the form name/spacing, with the spacing in
        /// millimetres. The name is matched case-insensitively against standardSectionData.All, and
        /// the first match wins. No match, a match that is not a HotRolledAngle, a wrong number of
        /// slash parts or an unparsable spacing all give null. For example, 2x NAME/25 yields the
        /// named angle with spacing 0.025.
        /// </summary>
        internal new static DoubleHotRolledAngle? GetSectionByStandardSection(string name, ISectionData standardSectionData)
        {
            var nameParts = name.Split(' ');

            if (nameParts.Length == 2 && nameParts[0].ToUpper() == "2X")
            {
                nameParts = nameParts[1].Split('/');

                var standardSection = nameParts[0];

                if (standardSectionData.All.Find(item => item.Name.ToLower() == standardSection.ToLower()) is ISection matchingSection)
                {
                    if (matchingSection is HotRolledAngle hotRolledAngleSection)
                    {
                        if (nameParts.Length == 2 && double.TryParse(nameParts[1], out var spacing))
                            return new(hotRolledAngleSection, spacing / 1000);
                    }
                }
            }

            return default;
        }

        /// <summary>
        /// Only the single angle's geometry and a non-negative spacing are checked here; the
        /// constructor already rejects a negative spacing.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid)
                return false;

            if (Spacing < 0)
                return false;

            return true;
        }

        protected override Shape GetShape()
        {
            // Shift that, applied along y by Copy below, puts the angle's smallest y at Spacing /
            // 2, so the mirrored pair ends up Spacing apart. For example, MinY -0.03 and Spacing
            // 0.025 give shift 0.0125 + 0.03 = 0.0425.
            var shift = Spacing / 2 - BaseSection.Shape.MinY();

            // A negative shift means the angle's smallest y already lies beyond Spacing / 2; shape
            // building stops with InvalidOperationException instead of moving the angle toward the
            // axis.
            if (shift < 0)
                throw new InvalidOperationException($"VerticalOffset of '{Spacing}' is not valid for the given BaseSection. It must be greater than or equal to {BaseSection.Shape.MinY()}");

            var baseShape1 = new Shape(BaseSection.Shape.Lines, ShapeType.Filled).Copy(shift, 0);

            // Mirror copy that forms the left-hand angle at negative y.
            var shape2 = baseShape1.MirrorShapeAroundZAxis();

            var subshapes = baseShape1.SubShapes.ToList();

            subshapes.AddRange(shape2.SubShapes);

            // The right-hand angle's lines come first. GetStressPoints reads Shape.Lines[0] to [4]
            // as belonging to this angle, so the order of these AddRange calls matters.
            var lines = baseShape1.Lines.ToList();

            lines.AddRange(shape2.Lines);

            var shape = new Shape(lines, ShapeType.Filled, subshapes);

            // Mirroring keeps the centroid on y = 0, so centring moves the shape only in z. The
            // stress points rely on y = ±Spacing / 2 still marking the inner faces and on z = 0
            // being the centroid level.
            shape.MoveCenterToCentroid();

            return shape;
        }

        protected override Coordinate GetSharCenter()
        {
            // The pair is symmetric about the z axis, so the shear centre lies on y = 0; z is
            // taken from the single angle.
            var y = 0;

            var z = BaseSection.ShearCenter.z;

            return new Coordinate(y, z);
        }

        protected override List<StressPoint> GetStressPoints()
        {
            // Extremes of the centred pair: b and c are the outer y edges, d is the lowest z and e
            // the highest.
            var b = Shape.MinY();
            var c = Shape.MaxY();

            var d = Shape.MinZ();
            var e = Shape.MaxZ();

            var tauMxTCalculator = ITauMxTCalculator.Create(BaseSection);

            // Inner face of the right-hand angle; the left-hand inner face is at -center.
            var center = Spacing / 2;

            // Inset from the corner to the 45 degree point of the vertical flange toe arc, r(1 -
            // cos 45°), which is about 0.293 r. The default 0.006 radius gives about 0.00176.
            var cw = VerticalFlangeToeRadius - Math.Cos(45.DegreesToRadians()) * VerticalFlangeToeRadius;

            // Point 1 lies at that 45 degree point on the toe of the vertical flange, outside the
            // inner face by the flange thickness; point 2 is the top of the inner face.
            var stressPoint1Y = center + VerticalFlangeThickness - cw;
            var stressPoint1Z = e - cw;
            var stressPoint1 = new StressPoint(stressPoint1Y, stressPoint1Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, default(double), default(double), double.NaN, tauMxTCalculator);

            var stressPoint2Y = center;
            var stressPoint2Z = e;
            var stressPoint2 = new StressPoint(stressPoint2Y, stressPoint2Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, default(double), default(double), double.NaN, tauMxTCalculator);

            var stressPoint3Z = 0;

            var copyFrom1 = new Coordinate(center, stressPoint3Z);
            var copyTo1 = new Coordinate(center + VerticalFlangeThickness, stressPoint3Z);

            var stressPoint3Y = center;

            var bottomPanel = new Shape
                (
                    [
                        new StraightLine(copyFrom1, Shape.Lines[0].End, LineType.ExternalLeft),
                        Shape.Lines[1],
                        Shape.Lines[2],
                        new StraightLine(Shape.Lines[2].End, copyTo1, LineType.ExternalRight),
                        new StraightLine(copyTo1, copyFrom1, LineType.Internal),
                    ],
                    ShapeType.Filled
                );

            var stressPoint3 = new StressPoint(stressPoint3Y, stressPoint3Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, bottomPanel, tauMxTCalculator, double.NaN);

            // Despite the names, stressPoint4Y holds a z value and stressPoint4Z holds the y value
            // center; the StressPoint call passes them in y, z order. The z is the top of the root
            // fillet, d + horizontal thickness + root radius, which is d + 0.020 for the defaults.
            var stressPoint4Y = d + HoizontalFlangeThickness + RootFilletRadius;
            var copyFrom2 = new Coordinate(center, stressPoint4Y);
            var stressPoint4Z = center;

            var stressPoint4Panel = new Shape
                (
                    [
                        new StraightLine(copyFrom2, Shape.Lines[1].Start, LineType.ExternalLeft),
                        Shape.Lines[1],
                        Shape.Lines[2],
                        Shape.Lines[3],
                        new StraightLine(Shape.Lines[3].End, copyFrom2, LineType.Internal),
                    ],
                    ShapeType.Filled
                );

            var stressPoint4 = new StressPoint(stressPoint4Z, stressPoint4Y, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stressPoint4Panel, tauMxTCalculator, double.NaN);

            var stressPoint5Z = d;
            var copyTo2 = new Coordinate(center + VerticalFlangeThickness, stressPoint5Z);
            var stressPoint5Y = center;

            var stressPoint5Panel = new Shape
                (
                    [
                        Shape.Lines[0],
                        Shape.Lines[1],
                        Shape.Lines[2],
                        Shape.Lines[3],
                        new StraightLine(Shape.Lines[3].End, copyTo2, LineType.Internal),
                        new StraightLine(copyTo2, Shape.Lines[0].Start, LineType.Internal),
                    ],
                    ShapeType.Filled
                );

            var stressPoint5 = new StressPoint(stressPoint5Y, stressPoint5Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stressPoint5Panel, tauMxTCalculator, double.NaN);

            // Point 6 is on the bottom face where the root fillet ends, at center + vertical
            // thickness + root radius, for example 0.0125 + 0.010 + 0.012 = 0.0345 with the
            // defaults. From here on, the horizontal flange thickness is passed.
            var stressPoint6Y = center + VerticalFlangeThickness + RootFilletRadius;
            var stressPoint6Z = d;

            var stessPoint6Panel = new Shape
                (
                    [
                        Shape.Lines[0],
                        Shape.Lines[1],
                        Shape.Lines[2],
                        Shape.Lines[3],
                        Shape.Lines[4],
                        new StraightLine(Shape.Lines[4].End, new Coordinate(stressPoint6Y, stressPoint6Z), LineType.Internal),
                        new StraightLine(new Coordinate(stressPoint6Y, stressPoint6Z), Shape.Lines[0].Start, LineType.ExternalBottom),
                    ],
                    ShapeType.Filled
                );

            var stressPoint6 = new StressPoint(stressPoint6Y, stressPoint6Z, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stessPoint6Panel, tauMxTCalculator, double.NaN);

            // Point 7 is midway between the inner face and the outer edge c on the bottom face;
            // its panel is cut straight up through the horizontal flange at that y.
            var stressPoint7Y = (center + c) / 2;
            var stressPoint7Z = d;

            var copyFrom3 = new Coordinate(stressPoint7Y, stressPoint7Z);
            var copyTo3 = new Coordinate(stressPoint7Y, stressPoint7Z + HoizontalFlangeThickness);

            var stessPoint6Panel2 = new Shape
                (
                    [
                        Shape.Lines[0],
                        Shape.Lines[1],
                        Shape.Lines[2],
                        Shape.Lines[3],
                        Shape.Lines[4],
                        new StraightLine(Shape.Lines[4].End, copyTo3, LineType.ExternalTop),
                        new StraightLine(copyTo3, copyFrom3, LineType.Internal),
                        new StraightLine(copyFrom3, Shape.Lines[0].Start, LineType.ExternalBottom),
                    ],
                    ShapeType.Filled
                );


            var stressPoint7 = new StressPoint(stressPoint7Y, stressPoint7Z, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stessPoint6Panel2, tauMxTCalculator, double.NaN);

            var stressPoint8Y1 = c;
            var stressPoint8Z1 = d;
            // For the outer bottom corner, and for the toe point 9 below, zeros are passed in
            // places where the other points pass Iomega or default values.
            var stressPoint8 = new StressPoint(stressPoint8Y1, stressPoint8Z1, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, 0, default(double), 0, double.NaN, tauMxTCalculator);

            // Same 45 degree inset, this time for the horizontal flange toe radius.
            var cw2 = HoizontalFlangeToeRadius - Math.Cos(45.DegreesToRadians()) * HoizontalFlangeToeRadius;

            var stressPoint9Y = c - cw2;
            var stressPoint9Z = d + HoizontalFlangeThickness - cw2;
            var stressPoint9 = new StressPoint(stressPoint9Y, stressPoint9Z, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, default(double), 0, 0, tauMxTCalculator);

            // Points 10 to 18 repeat points 1 to 9 for the left angle with y negated. Their panels
            // are the right-hand panels mirrored about the z axis, and the z values are reused
            // unchanged.
            var stressPoint10Y = (-center - VerticalFlangeThickness + cw);
            var stressPoint10Z = stressPoint1Z;
            var stressPoint10 = new StressPoint(stressPoint10Y, stressPoint10Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, default(double), default(double), double.NaN, tauMxTCalculator);

            var stressPoint11Y = -center;
            var stresspoint11Z = e;
            var stressPoint11 = new StressPoint(stressPoint11Y, stresspoint11Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, default(double), default(double), double.NaN, tauMxTCalculator);

            var stressPoint12Y = -center;
            var stressPoint12Z = stressPoint3Z;

            var bottomPanel2 = bottomPanel.MirrorShapeAroundZAxis();

            var stressPoint12 = new StressPoint(stressPoint12Y, stressPoint12Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, bottomPanel2, tauMxTCalculator, double.NaN);

            var stressPoint13Y = -center;
            var stressPoint13Z = stressPoint4Y;

            var stressPoint13Panel = stressPoint4Panel.MirrorShapeAroundZAxis();

            var stressPoint13 = new StressPoint(stressPoint13Y, stressPoint13Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stressPoint13Panel, tauMxTCalculator, double.NaN);

            var stressPoint14Y = -center;
            var stressPoint14Z = stressPoint5Z;

            var stressPoint14Panel = stressPoint5Panel.MirrorShapeAroundZAxis();

            var stressPoint14 = new StressPoint(stressPoint14Y, stressPoint14Z, VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stressPoint14Panel, tauMxTCalculator, double.NaN);

            var stressPoint15Y = -center - VerticalFlangeThickness - RootFilletRadius;
            var stressPoint15Z = stressPoint6Z;

            var stessPoint15Panel = stessPoint6Panel.MirrorShapeAroundZAxis();

            var stressPoint15 = new StressPoint(stressPoint15Y, stressPoint15Z, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stessPoint15Panel, tauMxTCalculator, double.NaN);

            var stressPoint16Y = (-center + b) / 2;
            var stressPoint16Z = stressPoint7Z;

            var stessPoint15Panel2 = stessPoint6Panel2.MirrorShapeAroundZAxis();

            var stressPoint16 = new StressPoint(stressPoint16Y, stressPoint16Z, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, stessPoint15Panel2, tauMxTCalculator, double.NaN);

            var stressPoint17Y = b;
            var stressPoint17Z = stressPoint8Z1;

            var stressPoint17 = new StressPoint(stressPoint17Y, stressPoint17Z, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, 0, default(double), 0, double.NaN, tauMxTCalculator);

            var stressPoint18Y = b + cw2;
            var stressPoint18Z = stressPoint9Z;

            var stressPoint18 = new StressPoint(stressPoint18Y, stressPoint18Z, HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, default(double), 0, 0, tauMxTCalculator);

            // Order matters: GetSubPanels reads entries 1, 3, 5, 7 and 10, 12, 14, 16, which are
            // points 2, 4, 6, 8 and 11, 13, 15, 17.
            return [stressPoint1, stressPoint2, stressPoint3, stressPoint4, stressPoint5, stressPoint6, stressPoint7, stressPoint8, stressPoint9, stressPoint10, stressPoint11, stressPoint12, stressPoint13, stressPoint14, stressPoint15, stressPoint16, stressPoint17, stressPoint18];
        }

        protected override double GetStrongAxisShearArea() => SectonPropertiesResult.StrongAxisShearArea;

        protected override double GetWeakAxisShearArea() => SectonPropertiesResult.WeakAxisShearArea;

        /// <summary>
        /// For each angle there are three panels: the vertical outstand from point 4 up to point 2,
        /// the horizontal outstand from point 6 out to point 8, and an AnglePart using the thinner
        /// of the two thicknesses. The last three repeat this for the mirrored angle.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels() => [new OutstandFlange(VerticalFlangeThickness, StressPoints[3], StressPoints[1]), new OutstandFlange(HoizontalFlangeThickness, StressPoints[5], StressPoints[7]), new AnglePart(Depth, Width, Math.Min(VerticalFlangeThickness, HoizontalFlangeThickness)), new OutstandFlange(VerticalFlangeThickness, StressPoints[12], StressPoints[10]), new OutstandFlange(HoizontalFlangeThickness, StressPoints[14], StressPoints[16]), new AnglePart(Depth, Width, Math.Min(VerticalFlangeThickness, HoizontalFlangeThickness))];

        protected override double GetTorsionalConstant() => SectonPropertiesResult.TorsionalConstant;

        /// <summary>
        /// Passes only depth, width, both thicknesses and the spacing; the one result supplies both
        /// shear areas and the torsional constant.
        /// </summary>
        private SectonPropertiesResult GetSectionPropertiesResult() => _sectionPropertiesService.DoubleWeldedAngle(Depth, Width, VerticalFlangeThickness, HoizontalFlangeThickness, Spacing);
    }
}
