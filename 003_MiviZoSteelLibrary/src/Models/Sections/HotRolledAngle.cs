/*
 * Models a hot-rolled angle with two legs of separate thicknesses, a root fillet and a toe radius
 * at each leg end, all in metres. The constructor checks every dimension. When no name is given,
 * it builds one in millimetres, which GetSection parses back. GetShape traces the outline with
 * arcs and centres it on its centroid. GetStressPoints then derives nine points from that
 * outline's extents and lines, several of them with a sub-shape cut from it. GetSubPanels indexes
 * into the stress-point list, so it depends on that list's order. Shear centre, torsion, warping
 * and shear areas all come from one lazily computed SectionPropertiesService result.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

public class HotRolledAngle : Section
{
    private readonly SectionPropertiesService          _sectionPropertiesService = new();
    private          SectonPropertiesResult            sectonPropertiesResult;
    /// <summary>
    /// The first read calls GetSectionPropertiesResult and caches the result. Because every
    /// dimension is get-only, the cached result cannot go stale.
    /// </summary>
    private          SectonPropertiesResult PropertiesResult =>
        sectonPropertiesResult ??= GetSectionPropertiesResult();

    /// <summary>
    /// Lengths and thicknesses must be greater than zero. The three radii may be zero, which makes
    /// the matching corner square. NaN, double.MaxValue and infinity are rejected with
    /// ArgumentOutOfRangeException naming the parameter.
    /// </summary>
    public HotRolledAngle(double depth = 0.2,
                          double width = 0.1,
                          double verticalFlangeThickness = 0.01,
                          double hoizontalFlangeThickness = 0.008,
                          double rootFilletRadius = 0.012,
                          double verticalFlangeToeRadius = 0.006,
                          double hoizontalFlangeToeRadius = 0,
                          string name = "") : base(SectionType.HotRolled, name)
    {
        if (double.IsNaN(depth) || depth <= 0 || depth >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(depth), $"'{depth}' is not a valid input");
        Depth = depth;

        if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(width), $"'{width}' is not a valid input");
        Width = width;

        if (double.IsNaN(verticalFlangeThickness) ||
            verticalFlangeThickness <= 0 ||
            verticalFlangeThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(verticalFlangeThickness),
                                                  $"'{verticalFlangeThickness}' is not a valid input");
        VerticalFlangeThickness = verticalFlangeThickness;

        if (double.IsNaN(hoizontalFlangeThickness) ||
            hoizontalFlangeThickness <= 0 ||
            hoizontalFlangeThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(hoizontalFlangeThickness),
                                                  $"'{hoizontalFlangeThickness}' is not a valid input");
        HoizontalFlangeThickness = hoizontalFlangeThickness;

        if (double.IsNaN(rootFilletRadius) || rootFilletRadius < 0 || rootFilletRadius >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(rootFilletRadius),
                                                  $"'{rootFilletRadius}' is not a valid input");
        RootFilletRadius = rootFilletRadius;

        if (double.IsNaN(verticalFlangeToeRadius) || verticalFlangeToeRadius < 0 ||
            verticalFlangeToeRadius >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(verticalFlangeToeRadius),
                                                  $"'{verticalFlangeToeRadius}' is not a valid input");
        VerticalFlangeToeRadius = verticalFlangeToeRadius;

        if (double.IsNaN(hoizontalFlangeToeRadius) || hoizontalFlangeToeRadius < 0 ||
            hoizontalFlangeToeRadius >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(hoizontalFlangeToeRadius),
                                                  $"'{hoizontalFlangeToeRadius}' is not a valid input");
        HoizontalFlangeToeRadius = hoizontalFlangeToeRadius;

        // With the defaults, this yields "L 200/100/10/8/12/6/0/H": depth, width, the two
        // thicknesses and the three radii in millimetres, then "H".
        if (string.IsNullOrEmpty(name))
            Name = $"L {Math.Round(depth * 1000, 5)}/{Math.Round(width * 1000, 5)}/{Math.Round(verticalFlangeThickness * 1000, 5)}/{Math.Round(hoizontalFlangeThickness * 1000, 5)}/{Math.Round(rootFilletRadius * 1000, 5)}/{Math.Round(verticalFlangeToeRadius * 1000, 5)}/{Math.Round(hoizontalFlangeToeRadius * 1000, 5)}/H";
    }

    public HotRolledAngle() : this(0.2, 0.1, 0.010, 0.008, 0.012, 0.006, 0, "") { }

    /// <summary>
    /// Depth runs along the outline's second coordinate, and Width runs along its first.
    /// </summary>
    public override double Depth { get; }

    public double Width { get; }

    public double VerticalFlangeThickness { get; }

    public double HoizontalFlangeThickness { get; }

    public double RootFilletRadius { get; }

    public double VerticalFlangeToeRadius { get; }

    public double HoizontalFlangeToeRadius { get; }

    /// <summary>
    /// Returns null unless the text is one space-separated "L" prefix (case-insensitive) followed
    /// by eight slash fields: seven millimetre numbers in constructor order, then "H". Values that
    /// parse but fail the constructor checks throw instead of returning null.
    /// </summary>
    internal static HotRolledAngle GetSection(string name)
    {
        string[] nameSplit1 = name.Split(' ');
        if (nameSplit1.Length == 2)
            if (nameSplit1[0].ToUpper() == "L")
            {
                string[] nameSplit2 = nameSplit1[1].Split('/');
                if (nameSplit2.Length == 8)
                    if (double.TryParse(nameSplit2[0], out double depth) &&
                        double.TryParse(nameSplit2[1], out double width) &&
                        double.TryParse(nameSplit2[2], out double verticalFlangeThickness) &&
                        double.TryParse(nameSplit2[3], out double hoizontalFlangeThickness) &&
                        double.TryParse(nameSplit2[4], out double rootFilletRadius) &&
                        double.TryParse(nameSplit2[5], out double verticalFlangeToeRadius) &&
                        double.TryParse(nameSplit2[6], out double hoizontalFlangeToeRadius) &&
                        nameSplit2[7].ToUpper() == "H")
                        return new HotRolledAngle(depth / 1000,
                                                  width / 1000,
                                                  verticalFlangeThickness / 1000,
                                                  hoizontalFlangeThickness / 1000,
                                                  rootFilletRadius / 1000,
                                                  verticalFlangeToeRadius / 1000,
                                                  hoizontalFlangeToeRadius / 1000);
            }
        return null;
    }

    /// <summary>
    /// The outline starts at the outer heel (0,0), rises along the outer face of the vertical leg,
    /// and crosses its top. It then rounds the toe, runs down the inner face, turns through the
    /// concave root fillet (NegativeArc), and runs along the inner face of the horizontal leg.
    /// Finally it rounds that toe and returns along the right end and the bottom. With a zero
    /// radius, the arc's two end points coincide; for example, the default horizontal toe puts
    /// ps[6] and ps[7] both at (Width, HoizontalFlangeThickness).
    /// </summary>
    protected override Geometry.Shape GetShape()
    {
        // Points
        List<Coordinate> ps = new()
        {
            new(0, 0),
            new(0, Depth),
            new(VerticalFlangeThickness - VerticalFlangeToeRadius, Depth),
            new(VerticalFlangeThickness, Depth - VerticalFlangeToeRadius),
            new(VerticalFlangeThickness, HoizontalFlangeThickness + RootFilletRadius),
            new(VerticalFlangeThickness + RootFilletRadius, HoizontalFlangeThickness),
            new(Width - HoizontalFlangeToeRadius, HoizontalFlangeThickness),
            new(Width, HoizontalFlangeThickness - HoizontalFlangeToeRadius),
            new(Width, 0),
        };

        // Lines
        List<Line> lines = new()
        {
            new StraightLine(ps[0],
                             ps[1],
                             LineType.ExternalLeft),
            new StraightLine(ps[1],
                             ps[2],
                             LineType.ExternalTop),
            new PositiveArc(ps[2],
                            ps[3],
                            VerticalFlangeToeRadius,
                            LineType.ExternalTopRight),
            new StraightLine(ps[3],
                             ps[4],
                             LineType.ExternalTopRight),
            new NegativeArc(ps[4],
                            ps[5],
                            RootFilletRadius,
                            LineType.ExternalTopRight),
            new StraightLine(ps[5],
                             ps[6],
                             LineType.ExternalTopRight),
            new PositiveArc(ps[6],
                            ps[7],
                            HoizontalFlangeToeRadius,
                            LineType.ExternalTopRight),
            new StraightLine(ps[7],
                             ps[8],
                             LineType.ExternalRight),
            new StraightLine(ps[8],
                             ps[0],
                             LineType.ExternalBottom),
        };

        // IShape
        Geometry.Shape shape = new(lines,
                                   ShapeType.Filled);

        // Centring moves the centroid to the origin, so every coordinate in GetStressPoints is
        // measured from it.
        shape.MoveCenterToCentroid();

        return shape;
    }

    /// <summary>
    /// The indices follow the order in GetStressPoints. Point 3 (outer face at the height where the
    /// fillet meets the vertical leg) and point 1 (top outer corner) bound the vertical leg. Point
    /// 5 (bottom, below the fillet end) and point 7 (far bottom corner) bound the horizontal leg.
    /// The AnglePart takes the thinner of the two leg thicknesses.
    /// </summary>
    protected override List<ISubPanel> GetSubPanels()
    {
        return new()
        {
            new OutstandFlange(VerticalFlangeThickness,
                               StressPoints[3],
                               StressPoints[1]),
            new OutstandFlange(HoizontalFlangeThickness,
                               StressPoints[5],
                               StressPoints[7]),

            new AnglePart(Depth,
                          Width,
                          Math.Min(VerticalFlangeThickness,
                                   HoizontalFlangeThickness)),
        };
    }

    /// <summary>
    /// minZ/maxZ are the extents along the first coordinate (width) and minS/maxS along the second
    /// (depth), taken after centring. Points built with sy and sz pass those as zero. The others
    /// pass a filled sub-shape made from Shape.Lines by index, closed by Internal lines through the
    /// point, so they rely on the line order set in GetShape.
    /// </summary>
    protected override List<StressPoint> GetStressPoints()
    {
        double minZ = Shape.MinY(), maxZ = Shape.MaxY();
        double minS = Shape.MinZ(), maxS = Shape.MaxZ();

        ITauMxTCalculator t = ITauMxTCalculator.Create(this);

        List<StressPoint> r = new();

        // Upper left corner of z = Z/2
        double radAdj = VerticalFlangeToeRadius -
                        (Math.Cos(45 * Math.PI / 180) * VerticalFlangeToeRadius);

        // Offsetting both coordinates from the top inner corner of the vertical leg puts this
        // point on the toe arc's midpoint.
        double defMinZ = minZ + VerticalFlangeThickness - radAdj;
        double defMaxZ = maxS - radAdj;

        StressPoint sP;
        sP = new(defMinZ,
                 defMaxZ,
                 VerticalFlangeThickness,
                 double.NaN,
                 A,
                 Iy,
                 Iz,
                 It,
                 Iomega,
                 sy: 0,
                 sz: 0,
                 double.NaN,
                 t);
        r.Add(sP);

        // Norm in width
        {
            // Outer top corner of the vertical leg.
            double z = maxS;
            double s = minZ;
            sP = new(s,
                     z,
                     VerticalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     Iomega,
                     sy: 0,
                     sz: 0,
                     double.NaN,
                     t);
            r.Add(sP);
        }

        // Tau My
        {
            // Cut across the vertical leg at mid-height. The sub-shape is the part above the cut:
            // the outer face from the cut up, the top edge, the toe arc, and the inner face down
            // to pointTo, closed by the cut line.
            double z = (maxS + minS) / 2.0;
            Coordinate point = new(minZ, z);
            Coordinate pointTo = new(minZ + VerticalFlangeThickness, z);
            Shape shape = new(new List<Line>
                              {
                                  new StraightLine(point,
                                                   Shape.Lines[0].End,
                                                   LineType.ExternalLeft),
                                  Shape.Lines[1],
                                  Shape.Lines[2],
                                  new StraightLine(Shape.Lines[2].End,
                                                   pointTo,
                                                   LineType.ExternalRight),

                                  new StraightLine(pointTo,
                                                   point,
                                                   LineType.Internal),
                              },
                              ShapeType.Filled);

            sP = new(minZ,
                     z,
                     VerticalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     Iomega,
                     shape,
                     t,
                     double.NaN);
            r.Add(sP);
        }

        // Inner Lower Left Corner
        {
            // This height is where the root fillet meets the inner face of the vertical leg (the
            // end of Lines[3]). The sub-shape is the leg above it, closed by a horizontal line
            // across the leg thickness.
            double z = minS + HoizontalFlangeThickness + RootFilletRadius;
            Coordinate point = new(minZ, z);

            Shape shape = new(new List<Line>
                              {
                                  new StraightLine(point,
                                                   Shape.Lines[1].Start,
                                                   LineType.ExternalLeft),
                                  Shape.Lines[1],
                                  Shape.Lines[2],
                                  Shape.Lines[3],
                                  new StraightLine(Shape.Lines[3].End,
                                                   point,
                                                   LineType.Internal),
                              },
                              ShapeType.Filled);

            sP = new(minZ,
                     z,
                     VerticalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     Iomega,
                     shape,
                     t,
                     double.NaN);
            r.Add(sP);
        }

        // l/2, t/2
        {
            // The sub-shape is the whole vertical leg from heel to top, without the fillet. It is
            // closed from the fillet start straight down to the bottom and back along the bottom
            // to the heel. The stress point itself sits at the outer heel corner.
            double z = minS;
            Coordinate point = new(minZ + VerticalFlangeThickness, z);

            Shape shape = new(new List<Line>
                              {
                                  Shape.Lines[0],
                                  Shape.Lines[1],
                                  Shape.Lines[2],
                                  Shape.Lines[3],
                                  new StraightLine(Shape.Lines[3].End,
                                                   point,
                                                   LineType.Internal),
                                  new StraightLine(point,
                                                   Shape.Lines[0].Start,
                                                   LineType.Internal),
                              },
                              ShapeType.Filled);

            sP = new(minZ,
                     z,
                     VerticalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     Iomega,
                     shape,
                     t,
                     double.NaN);
            r.Add(sP);
        }

        // Inner Right Corner
        {
            double z = minS;
            // y is where the root fillet meets the inner face of the horizontal leg. The sub-shape
            // takes in the vertical leg and the fillet, then drops vertically to the bottom and
            // returns to the heel. This point uses the horizontal leg's thickness.
            double y = minZ + VerticalFlangeThickness + RootFilletRadius;
            Coordinate point = new(y, z);

            Shape shape = new(new List<Line>
                              {
                                  Shape.Lines[0],
                                  Shape.Lines[1],
                                  Shape.Lines[2],
                                  Shape.Lines[3],
                                  Shape.Lines[4],
                                  new StraightLine(Shape.Lines[4].End,
                                                   point,
                                                   LineType.Internal),
                                  new StraightLine(point,
                                                   Shape.Lines[0].Start,
                                                   LineType.ExternalBottom),
                              },
                              ShapeType.Filled);

            sP = new(y,
                     z,
                     HoizontalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     Iomega,
                     shape,
                     t,
                     double.NaN);
            r.Add(sP);
        }

        // Centroidal corner
        {
            // Cut through the horizontal leg at the middle of the width extent. The sub-shape runs
            // from the fillet end along the inner face to pointTo, down the cut, and back along
            // the bottom to the heel.
            double y = (minZ + maxZ) / 2.0;
            double z = minS;
            Coordinate point = new(y, z);
            Coordinate pointTo = new(y, z + HoizontalFlangeThickness);

            Shape shape = new(new List<Line>
                              {
                                  Shape.Lines[0],
                                  Shape.Lines[1],
                                  Shape.Lines[2],
                                  Shape.Lines[3],
                                  Shape.Lines[4],
                                  new StraightLine(Shape.Lines[4].End,
                                                   pointTo,
                                                   LineType.ExternalTop),
                                  new StraightLine(pointTo,
                                                   point,
                                                   LineType.Internal),
                                  new StraightLine(point,
                                                   Shape.Lines[0].Start,
                                                   LineType.ExternalBottom),
                              },
                              ShapeType.Filled);

            sP = new(y,
                     z,
                     HoizontalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     Iomega,
                     shape,
                     t,
                     double.NaN);
            r.Add(sP);
        }

        // Norm Depth
        {
            // Far bottom corner of the horizontal leg. This point passes 0 instead of Iomega.
            double z = minS;
            double y = maxZ;
            sP = new(y,
                     z,
                     HoizontalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     0,
                     sy: 0,
                     sz: 0,
                     double.NaN,
                     t);
            r.Add(sP);
        }

        // Radius corner
        {
            // Same 45° inset as the first point, applied to the horizontal toe. With the default
            // radius 0, radAdjH is 0 and the point is the square top corner at the end of the
            // horizontal leg.
            double radAdjH = HoizontalFlangeToeRadius -
                             Math.Cos(45 * Math.PI / 180) * HoizontalFlangeToeRadius;
            double y = maxZ - radAdjH;
            double z = minS + HoizontalFlangeThickness - radAdjH;
            sP = new(y,
                     z,
                     HoizontalFlangeThickness,
                     double.NaN,
                     A,
                     Iy,
                     Iz,
                     It,
                     Iomega,
                     sy: 0,
                     sz: 0,
                     0,
                     t);
            r.Add(sP);
        }

        return r;
    }

    /// <summary>
    /// With the defaults, the straight length left on the vertical leg is 0.2 − 0.006 − 0.012 −
    /// 0.008 = 0.174. On the horizontal leg it is 0.1 − 0 − 0.012 − 0.01 = 0.078.
    /// </summary>
    protected override bool GeometryIsValid()
    {
        // Positive depth between flanges
        if (Depth - VerticalFlangeToeRadius - RootFilletRadius - HoizontalFlangeThickness <= 0)
            return false;

        // Positive width between flanges
        if (Width - HoizontalFlangeToeRadius - RootFilletRadius - VerticalFlangeThickness <= 0)
            return false;

        // Positive available space for flange toe
        if (VerticalFlangeThickness - VerticalFlangeToeRadius <= 0)
            return false;

        // The vertical toe radius must be strictly less than its thickness, while the horizontal
        // toe radius may equal its thickness.
        if (HoizontalFlangeThickness - HoizontalFlangeToeRadius < 0)
            return false;

        return true;
    }

    protected override Coordinate GetSharCenter()
    {
        // Both service coordinates are negated before they are returned.
        double y = -PropertiesResult.ShearCenter.Y;
        double z = -PropertiesResult.ShearCenter.Z;

        return new(y, z);
    }

    protected override double GetTorsionalConstant()
    {
        return PropertiesResult.TorsionalConstant;
    }

    protected override double GetWarpingConstant()
    {
        return PropertiesResult.WarpingConstant;
    }

    /// <summary>
    /// Runs once, through PropertiesResult. Only depth, width and the two thicknesses are passed,
    /// so the fillet and toe radii do not change the shear centre, torsional constant, warping
    /// constant or shear areas.
    /// </summary>
    private SectonPropertiesResult GetSectionPropertiesResult()
    {
        return _sectionPropertiesService.WeldedAngle(Depth,
                                                     Width,
                                                     VerticalFlangeThickness,
                                                     HoizontalFlangeThickness);
    }

    protected override double GetStrongAxisShearArea()
    {
        return PropertiesResult.StrongAxisShearArea;
    }

    protected override double GetWeakAxisShearArea()
    {
        return PropertiesResult.WeakAxisShearArea;
    }
}
