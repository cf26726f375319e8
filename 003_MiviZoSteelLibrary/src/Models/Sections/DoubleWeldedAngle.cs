/*
 * Models two identical welded angles set side by side with a gap. It builds the pair's geometry,
 * shear centre, stress points and sub-panels from a single WeldedAngle held as the base section.
 * The constructors validate and store the dimensions and create that base angle, and GetSection
 * rebuilds an instance from a name that holds the dimensions times 1000. GetShape combines a
 * shifted copy of the base shape with its mirror, and GetStressPoints then picks subshapes by
 * position and uses the shape's extents, so it depends on GetShape's output. Shear areas and the
 * torsional constant come from one SectionPropertiesService result, which is computed on first use
 * and then cached.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Extensions;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections
{
    /// <summary>
    /// Each override returns one piece of the pair's data, and GetStressPoints and GetSubPanels
    /// read back Shape, StressPoints and section constants inherited from DoubleSection.
    /// </summary>
    public class DoubleWeldedAngle : DoubleSection
    {
        /// <summary>
        /// Backing field for the cached service result; it stays null until SectonPropertiesResult
        /// is first read, and later reads return the same object.
        /// </summary>
        private SectonPropertiesResult _sectonPropertiesResult;

        /// <summary>
        /// Base section of the pair
        /// </summary>
        private readonly WeldedAngle bj;

        /// <summary>
        /// Used only by GetSectionPropertiesResult.
        /// </summary>
        private SectionPropertiesService _sectionPropertiesService = new SectionPropertiesService();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="depth"></param> 
        /// <param name="width"></param> 
        /// <param name="verticalFlangeThickness"></param> 
        /// <param name="hoizontalFlangeThickness"></param> 
        /// <param name="spacing">The spacing between the flange plates</param>
        public DoubleWeldedAngle(double depth = 0.15, double width = 0.1, double verticalFlangeThickness = 0.01, double hoizontalFlangeThickness = 0.008, double spacing = 0.05, string name = "") : base(SectionType.Welded, name)
        {
            // Each dimension must be a real number greater than 0 and below MaxValue; the MaxValue
            // test also rejects positive infinity, and NaN needs its own test because it fails
            // every comparison.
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
            // Spacing alone may be zero, which gives no gap between the angles; GeometryIsValid
            // repeats the non-negative rule.
            if (double.IsNaN(spacing) || spacing < 0 || spacing >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(spacing), $"'{spacing}' is not a valid input");
            Spacing = spacing;

            // A caller-given name is kept; otherwise each dimension is multiplied by 1000 and
            // rounded to five decimals, so the defaults give "2x L 150/100/10/8/50", the form
            // GetSection parses back.
            if (string.IsNullOrEmpty(name))
                Name = $"2x L {Math.Round(depth * 1000, 5)}/{Math.Round(width * 1000, 5)}/{Math.Round(verticalFlangeThickness * 1000, 5)}/{Math.Round(hoizontalFlangeThickness * 1000, 5)}/{Math.Round(spacing * 1000, 5)}";

            // Built from the already validated values; GetShape copies its Shape and GetSharCenter
            // reads its ShearCenter.
            bj = new WeldedAngle(depth, width, verticalFlangeThickness, hoizontalFlangeThickness, "");
        }
        public DoubleWeldedAngle() : this(0.15, 0.1, 0.01, 0.008, 0.05)
        {
        }

        /// <summary>
        /// The spacing part of the name is multiplied by 1000 without rounding, and GetSection can
        /// parse the result only when the base name has the form "L d/w/tv/th".
        /// </summary>
        public DoubleWeldedAngle(WeldedAngle baseSection, double spacing = 0.05) : this(baseSection.Depth, baseSection.Width, baseSection.VerticalFlangeThickness, baseSection.HoizontalFlangeThickness, spacing, $"2x {baseSection.Name}/{spacing * 1000}")
        {
        }

        /// <summary>
        /// Base section of the pair
        /// </summary>
        public override WeldedAngle BaseSection => bj;

        /// <summary>
        /// The depth of the welded angle section
        /// </summary>
        public override double Depth { get; }

        /// <summary>
        /// The width of the welded angle section
        /// </summary>
        public double Width { get; }

        /// <summary>
        /// The vertical flange thickness of the welded angle section
        /// </summary>
        public double VerticalFlangeThickness { get; }

        /// <summary>
        /// The horizontal flange thickness of the welded angle section
        /// </summary>
        public double HoizontalFlangeThickness { get; }

        /// <summary>
        /// The result of calculating the section geometry properties
        /// </summary>
        private SectonPropertiesResult SectonPropertiesResult => _sectonPropertiesResult ??= GetSectionPropertiesResult();

        /// <summary>
        /// Parses "2x L d/w/tv/th/s" with a case-insensitive prefix and divides every value by
        /// 1000, so "2X l 150/100/10/8/50" gives 0.15, 0.1, 0.01, 0.008 and 0.05. A different count
        /// of space parts (a doubled space included), a different count of '/' parts, or an
        /// unparsable number returns null. Numbers are read in the current culture, and values that
        /// parse but fail the constructor's checks, such as 0, throw instead.
        /// </summary>
        internal static DoubleWeldedAngle? GetSection(string name)
        {
            var nameParts = name.Split(' ');
            if (nameParts.Length == 3 && nameParts[0].ToUpper() == "2X" && nameParts[1].ToUpper() == "L")
            {
                nameParts = nameParts[2].Split('/');
                if (nameParts.Length == 5 && double.TryParse(nameParts[0], out double depth) && double.TryParse(nameParts[1], out double width) && double.TryParse(nameParts[2], out double verticalFlangeThickness) && double.TryParse(nameParts[3], out double horizontalFlangeThickness) && double.TryParse(nameParts[4], out double spacing))
                    return new DoubleWeldedAngle(depth / 1000, width / 1000, verticalFlangeThickness / 1000, horizontalFlangeThickness / 1000, spacing / 1000);
            }
            return null;
        }
        /// <summary>
        /// The constructor only checks that each value is positive; this adds that Depth must
        /// exceed the horizontal flange thickness and Width must exceed the vertical one.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (Depth - HoizontalFlangeThickness <= 0) return false;
            if (Width - VerticalFlangeThickness <= 0) return false;
            if (Spacing < 0) return false;
            return true;
        }
        protected override Shape GetShape()
        {
            // This is the shift that moves the base shape's MinY to Spacing/2, so MinY -0.02 with
            // Spacing 0.05 gives 0.025 + 0.02 = 0.045; it is negative only when MinY exceeds
            // Spacing/2.
            double verticalOffset = (Spacing / 2) - BaseSection.Shape.MinY();
            if (verticalOffset < 0)
                throw new InvalidOperationException($"VerticalOffset of '{Spacing}' is not valid for the given BaseSection. It must be greater than or equal to {BaseSection.Shape.MinY()}");

            var bottomHalfShape = BaseSection.Shape.Copy(verticalOffset, 0);
            var topHalfShape = bottomHalfShape.MirrorShapeAroundZAxis();
            // The copy's subshapes go first and the mirror's second, and GetStressPoints reads
            // SubShapes[0] and [1] as one angle and [2] and [3] as the other, so changing this
            // order or the number of subshapes per half moves every stress point.
            var subShapes = new List<Shape>();
            subShapes.AddRange(bottomHalfShape.SubShapes);
            subShapes.AddRange(topHalfShape.SubShapes);
            // The outer shape has an empty line list and holds the geometry only as subshapes;
            // centring it on the centroid sets the origin from which GetStressPoints measures the
            // extents.
            Shape result = new(new(), ShapeType.Filled, subShapes);
            result.MoveCenterToCentroid();

            return result;
        }
        /// <summary>
        /// Returns 0 as the first coordinate and, as the second, the base angle's ShearCenter.z as
        /// read from the base angle.
        /// </summary>
        protected override Coordinate GetSharCenter()
        {
            double z = 0;
            double y = BaseSection.ShearCenter.z;
            return new Coordinate(z, y);
        }

        /// <summary>
        /// Builds 18 points: nine on the first angle (sp0–sp8) and nine at mirrored positions with
        /// z negated (sp9–sp17). Each point passes either numeric values or a Shape cut from the
        /// section, together with one calculator built from the base angle.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {

            double minY = Shape.MinY();
            double maxY = Shape.MaxY();
            double minZ = Shape.MinZ();
            double maxZ = Shape.MaxZ();
            double halfSpacing = Spacing / 2;

            // Despite the local names, SubShapes[0] and [1] both come from the shifted copy made
            // in GetShape.
            Shape topHalfShape = Shape.SubShapes[0];
            Shape bottomHalfShape = Shape.SubShapes[1];

            ITauMxTCalculator calculator = ITauMxTCalculator.Create(BaseSection);



            // Vertical-flange points sit at z = Spacing/2 or Spacing/2 + VerticalFlangeThickness,
            // so spacing 0.05 with thickness 0.01 gives 0.025 and 0.035.
            double z = halfSpacing + VerticalFlangeThickness;
            double y = maxZ;
            StressPoint sp0 = new StressPoint(z, y,
                VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, Double.NaN, calculator);


            z = halfSpacing;
            y = maxZ;
            StressPoint sp1 = new StressPoint(z, y,
               VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, Double.NaN, calculator);


            z = 0; y = 0;
            Coordinate start = new Coordinate(halfSpacing, z);
            Coordinate end = new Coordinate(halfSpacing + VerticalFlangeThickness, z);
            z = halfSpacing;
            // A closed four-line region made of the cut across the flange from end to start, a
            // line to the start of the first subshape's Lines[1], that edge itself, and a line
            // back to end; it depends on that subshape's edge order.
            Shape shape = new Shape(new() { new StraightLine(end, start, LineType.Internal), new StraightLine(start, topHalfShape.Lines[1].Start, LineType.ExternalLeft), topHalfShape.Lines[1], new StraightLine(topHalfShape.Lines[1].End, end, LineType.ExternalRight) }, ShapeType.Filled);
            StressPoint sp2 = new StressPoint(z, y, VerticalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, shape, calculator, Double.NaN);



            z = halfSpacing;
            y = minZ + HoizontalFlangeThickness;
            Coordinate startA = new Coordinate(halfSpacing, y);
            // Same construction taken one edge further, using Lines[1] and Lines[2], with both
            // ends meeting at startA, y = minZ + HoizontalFlangeThickness.
            shape = new Shape(new() { new StraightLine(startA, topHalfShape.Lines[1].Start, LineType.ExternalLeft), topHalfShape.Lines[1], topHalfShape.Lines[2], new StraightLine(topHalfShape.Lines[2].End, startA, LineType.Internal) }, ShapeType.Filled);
            StressPoint sp3 = new StressPoint(z, y, VerticalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, shape, calculator, Double.NaN);


            // sp4 and sp5 pass a whole subshape instead of a cut region.
            z = minZ;
            StressPoint sp4 = new StressPoint(halfSpacing, z, VerticalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, topHalfShape, calculator, Double.NaN);



            z = halfSpacing + VerticalFlangeThickness; y = minZ;
            StressPoint sp5 = new StressPoint(z, y, HoizontalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, bottomHalfShape, calculator, double.NaN);

            // This point lies halfway between halfSpacing and maxY, so 0.025 and 0.125 give 0.075.
            // The cut a–b spans the flange thickness up from minZ and is closed with Lines[2] of
            // the second subshape.
            z = (halfSpacing + maxY) / 2; y = minZ;
            Coordinate a = new Coordinate(z, y); Coordinate b = new Coordinate(z, y + HoizontalFlangeThickness);
            shape = new Shape(new() { new StraightLine(a, b, LineType.Internal), new StraightLine(b, bottomHalfShape.Lines[2].Start, LineType.ExternalTop), bottomHalfShape.Lines[2], new StraightLine(bottomHalfShape.Lines[2].End, a, LineType.ExternalBottom) }, ShapeType.Filled);
            StressPoint sp6 = new StressPoint((halfSpacing + maxY) / 2, minZ,
                HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, shape, calculator, double.NaN);


            // sp7 and sp8 sit at maxY on y = minZ and y = minZ + HoizontalFlangeThickness and pass
            // no cut region.
            z = maxY; y = minZ;
            StressPoint sp7 = new StressPoint(z, y, HoizontalFlangeThickness, double.NaN,
                A, Iy, Iz, It, 0, 0, 0, Double.NaN, calculator);


            z = maxY; y = minZ + HoizontalFlangeThickness;
            StressPoint sp8 = new StressPoint(z, y, HoizontalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, 0, 0, 0, calculator);




            // For the second angle the same points are built with z negated, using the mirrored
            // subshapes.
            topHalfShape = Shape.SubShapes[2];
            bottomHalfShape = Shape.SubShapes[3];


            z = -halfSpacing - VerticalFlangeThickness; y = maxZ;
            StressPoint sp9 = new StressPoint(z, y,
                VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, Double.NaN, calculator);


            z = -halfSpacing; y = maxZ;
            StressPoint sp10 = new StressPoint(z, y,
               VerticalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, Double.NaN, calculator);


            z = -halfSpacing; y = 0;
            start = new Coordinate(z, y);
            end = new Coordinate(z - VerticalFlangeThickness, y);
            // Mirrored subshapes are indexed from the end of their line lists (Count - 2 here,
            // Count - 3 below), so each needs at least three lines, and the loop is built in
            // reverse order.
            shape = new Shape(new List<Line>() { new StraightLine(end, topHalfShape.Lines[topHalfShape.Lines.Count - 2].Start, LineType.ExternalRight), topHalfShape.Lines[topHalfShape.Lines.Count - 2], new StraightLine(topHalfShape.Lines[topHalfShape.Lines.Count - 2].End, start, LineType.ExternalLeft), new StraightLine(start, end, LineType.Internal) }, ShapeType.Filled);
            StressPoint sp11 = new StressPoint(z, y, VerticalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, shape, calculator, Double.NaN);




            z = -halfSpacing; y = minZ + HoizontalFlangeThickness;
            startA = new Coordinate(z, y);
            shape = new Shape(new() { new StraightLine(startA, topHalfShape.Lines[topHalfShape.Lines.Count - 3].Start, LineType.Internal), topHalfShape.Lines[topHalfShape.Lines.Count - 3], topHalfShape.Lines[topHalfShape.Lines.Count - 2], new StraightLine(topHalfShape.Lines[topHalfShape.Lines.Count - 2].End, startA, LineType.ExternalLeft) }, ShapeType.Filled);
            StressPoint sp12 = new StressPoint(z, y, VerticalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, shape, calculator, Double.NaN);

            z = -halfSpacing; y = minZ;
            StressPoint sp13 = new StressPoint(z, y, VerticalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, topHalfShape, calculator, Double.NaN);


            z = -halfSpacing - VerticalFlangeThickness; y = minZ;
            StressPoint sp14 = new StressPoint(z, y, HoizontalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, bottomHalfShape, calculator, double.NaN);

            // This point lies halfway between -halfSpacing and minY, so -0.025 and -0.125 give
            // -0.075.
            z = (-halfSpacing + minY) / 2; y = minZ;
            a = new Coordinate(z, y); b = new Coordinate(z, y + HoizontalFlangeThickness);
            shape = new Shape(new() { new StraightLine(a, bottomHalfShape.Lines[bottomHalfShape.Lines.Count - 3].Start, LineType.ExternalBottom), bottomHalfShape.Lines[bottomHalfShape.Lines.Count - 3], new StraightLine(bottomHalfShape.Lines[bottomHalfShape.Lines.Count - 3].End, b, LineType.ExternalTop), new StraightLine(b, a, LineType.Internal) }, ShapeType.Filled);
            StressPoint sp15 = new StressPoint((-halfSpacing + minY) / 2, minZ,
                HoizontalFlangeThickness, double.NaN, A, Iy, Iz, It, Iomega, shape, calculator, double.NaN);


            z = minY; y = minZ;
            StressPoint sp16 = new StressPoint(z, y, HoizontalFlangeThickness, double.NaN,
                A, Iy, Iz, It, 0, 0, 0, Double.NaN, calculator);


            z = minY; y = minZ + HoizontalFlangeThickness;
            StressPoint sp17 = new StressPoint(z, y, HoizontalFlangeThickness, double.NaN,
                A, Iy, Iz, It, Iomega, 0, 0, 0, calculator);


            // GetSubPanels picks entries 1, 3, 5, 7, 10, 12, 14 and 16 of StressPoints by index,
            // so reordering or inserting points changes which points bound each panel.
            return new List<StressPoint> { sp0, sp1, sp2, sp3, sp4, sp5, sp6, sp7, sp8, sp9, sp10, sp11, sp12, sp13, sp14, sp15, sp16, sp17 };
        }

        /// <summary>
        /// Both shear areas and the torsional constant read the same cached result, so later reads
        /// reuse the first service call.
        /// </summary>
        protected override double GetStrongAxisShearArea()
        {
            return SectonPropertiesResult.StrongAxisShearArea;
        }

        protected override double GetWeakAxisShearArea()
        {
            return SectonPropertiesResult.WeakAxisShearArea;
        }

        /// <summary>
        /// There are three panels per angle: a vertical outstand between sp3 and sp1 (sp12 and sp10
        /// on the mirror), a horizontal outstand between sp5 and sp7 (sp14 and sp16), and an
        /// AnglePart with the thinner flange, so 0.01 and 0.008 give 0.008.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            return new()
            {
                new OutstandFlange(VerticalFlangeThickness, StressPoints[3],StressPoints[1]),
                new OutstandFlange(HoizontalFlangeThickness, StressPoints[5],StressPoints[7]),
                new AnglePart(Depth,Width,Math.Min(VerticalFlangeThickness,HoizontalFlangeThickness)),
                new OutstandFlange(VerticalFlangeThickness, StressPoints[12],StressPoints[10]),
                new OutstandFlange(HoizontalFlangeThickness, StressPoints[14],StressPoints[16]),
                new AnglePart(Depth,Width,Math.Min(VerticalFlangeThickness,HoizontalFlangeThickness))
            };
        }
        protected override double GetTorsionalConstant()
        {
            return SectonPropertiesResult.TorsionalConstant;
        }

        /// <summary>
        /// Reached only through the SectonPropertiesResult property, which stores what this
        /// returns.
        /// </summary>
        private SectonPropertiesResult GetSectionPropertiesResult()
        {
            return _sectionPropertiesService.DoubleWeldedAngle(Depth, Width, VerticalFlangeThickness, HoizontalFlangeThickness, Spacing);
        }
    }
}
