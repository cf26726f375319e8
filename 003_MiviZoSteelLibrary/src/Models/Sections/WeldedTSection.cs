/*
 * Models a T made of one flange and one web, with dimensions in metres. The constructor checks and
 * stores four dimensions. Without a given name, it writes them in millimetres as "T d/b/tf/tw",
 * the form GetSection parses back. GetShape builds two filled sub-shapes, flange first and web
 * second, and moves them to their centroid; GetStressPoints then reads that shape's extremes and
 * the flange's edges to place nine stress points. GetSubPanels indexes into that ordered list, and
 * the remaining overrides return closed-form section constants.
 */
using System;
using System.Collections.Generic;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
///     Class that models the geometry of a hot rolled T section <br />
///     T section d x b x tf x tw
/// </summary>
public class WeldedTSection : Section
{
    /// <summary>
    ///     Constructor of the member
    ///     A C# constructor is a special method that initializes an object of a class.
    ///     It has the same name as the class and doesn’t have a return type. [From https://www.geeksforgeeks.org/c-sharp-constructors/]
    /// </summary>
    /// <param name="depth">Depth of the section</param>
    /// <param name="width">Width of the section</param>
    /// <param name="flangeThickness">Thickness of the flange of the section</param>
    /// <param name="webThickness">Thickness of the web of the section</param>
    /// <param name="name">optional parameter in case the Entity needs a personalised name</param>
    public WeldedTSection(double depth = 0.300, double width = 0.200, double flangeThickness = 0.010,
        double webThickness = 0.014, string name = "") : base(SectionType.HotRolled, name)
    {
        // Each dimension is rejected when it is NaN, zero, negative or not below double.MaxValue,
        // so positive infinity fails too. The checks run in parameter order, so the first bad
        // value is the one reported.
        if (double.IsNaN(depth) || depth <= 0 || depth >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(depth), $"'{depth}' is not a valid input");
        Depth = depth;

        if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(width), $"'{width}' is not a valid input");
        Width = width;

        if (double.IsNaN(flangeThickness) || flangeThickness <= 0 || flangeThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(flangeThickness), $"'{flangeThickness}' is not a valid input");
        FlangeThickness = flangeThickness;

        if (double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(webThickness), $"'{webThickness}' is not a valid input");
        WebThickness = webThickness;

        // Only when no name is given: metres become millimetres rounded to five decimals, so the
        // defaults give "T 300/200/10/14", and the rounding turns 0.014 * 1000 back into 14.
        if (string.IsNullOrEmpty(name))
            Name = $"T {Math.Round(depth * 1000, 5)}/{Math.Round(width * 1000, 5)}" +
                   $"/{Math.Round(flangeThickness * 1000, 5)}/{Math.Round(webThickness * 1000, 5)}";
    }

    /// <summary>
    ///     Empty constructor of the member
    /// </summary>
    public WeldedTSection() : this(0.300, 0.200, 0.010, 0.014)
    {
    }

    /// <summary>
    /// Set only by the constructor after its check, so each is positive and finite.
    /// </summary>
    public override double Depth { get; }
    public double Width { get; }
    public double FlangeThickness { get; }
    public double WebThickness { get; }

    #region Methods from ISection

    /// <summary>
    /// Inverse of the default name: "t 300/200/10/14" also gives the default section, because the
    /// prefix is compared upper-cased. Any other count of spaces or slashes, or a part that
    /// double.TryParse rejects under the current culture, returns null. A zero or negative part
    /// parses, but then the constructor throws.
    /// </summary>
    internal static WeldedTSection? GetSection(string name)
    {
        var input = name.Split(' ');

        if (input is [var l1, var l2]
            && l1.ToUpper() == "T"
            && l2.Split('/') is [var p0, var p1, var p2, var p3]
            && double.TryParse(p0, out var d)
            && double.TryParse(p1, out var b)
            && double.TryParse(p2, out var s)
            && double.TryParse(p3, out var t))
        {
            return new WeldedTSection(d / 1000, b / 1000, s / 1000, t / 1000);
        }

        return null;
    }

    /// <inheritdoc />
    protected override Shape GetShape()
    {
        // The first component runs across the width and the second up the depth, with the web
        // bottom at 0 and the flange top at Depth. With the defaults, the web spans 0.093 to 0.107
        // and the flange starts at 0.290.
        var coord = new List<Coordinate> // in metres
        {
            new((Width - WebThickness) / 2, 0),                     // 0
            new((Width - WebThickness) / 2, Depth - FlangeThickness), //1
            new(0, Depth - FlangeThickness),                        // 2
            new(0, Depth),                                          // 3
            new(Width, Depth),                                      // 4
            new(Width, Depth - FlangeThickness),                    // 5
            new((Width + WebThickness) / 2, Depth - FlangeThickness), //6
            new((Width + WebThickness) / 2, 0)                      // 7
        };

        // The flange outline runs from the left web face under the flange round to the right one.
        // GetStressPoints reuses these lines by index 0 to 4, so their order and directions must
        // not change.
        var LeftTop = new StraightLine(coord[1], coord[2], LineType.ExternalLeft);
        var LeftFlangeEdge = new StraightLine(coord[2], coord[3], LineType.ExternalLeft);
        var TopT = new StraightLine(coord[3], coord[4], LineType.ExternalTop);
        var RightFlange = new StraightLine(coord[4], coord[5], LineType.ExternalRight);
        var RightFlangeBottom = new StraightLine(coord[5], coord[6], LineType.ExternalRight);
        // Closes the flange along the top of the web; the web part below runs along the same edge
        // in the opposite direction.
        var Intersection = new StraightLine(coord[6], coord[1]);
        var intern = new Shape(new List<Line>
            { LeftTop, LeftFlangeEdge, TopT, RightFlange, RightFlangeBottom, Intersection }, ShapeType.Filled);

        var LeftWall = new StraightLine(coord[0], coord[1], LineType.ExternalLeft);
        var Junction = new StraightLine(coord[1], coord[6]);
        var RightWall = new StraightLine(coord[6], coord[7], LineType.ExternalRight);
        var BottomLine = new StraightLine(coord[7], coord[0], LineType.ExternalBottom);
        var extern_ = new Shape(new List<Line> { LeftWall, Junction, RightWall, BottomLine },
            ShapeType.Filled);

        // The parent has no lines of its own, and the flange must stay at index 0 because the
        // stress-point code reads SubShapes[0].
        var sh = new Shape(new List<Line>(), ShapeType.Filled,
            new List<Shape>
            {
                intern,
                extern_
            });

        sh.MoveCenterToCentroid();
        return sh;
    }

    /// <summary>
    ///     When using the general method to calculate stress points this method is not used
    /// </summary>
    /// <returns></returns>
    protected override List<ISubPanel> GetSubPanels()
    {
        // Relies on the order from GetStressPoints: 1→0 and 3→4 are the two flange outstands from
        // web face to tip, and 5→8 is the web from the flange underside to its bottom. With the
        // defaults, each outstand's c is (0.200 − 0.014)/2 = 0.093.
        return new List<ISubPanel>
        {
            new OutstandFlange(FlangeThickness, StressPoints[1], StressPoints[0]),
            new OutstandFlange(FlangeThickness, StressPoints[3], StressPoints[4]),
            new OutstandFlange(WebThickness, StressPoints[5], StressPoints[8])
        };
    }

    /// <summary>
    ///     When using the general method to calculate stress points this method is not used
    /// </summary>
    /// <returns></returns>
    protected override List<StressPoint> GetStressPoints()
    {
        // The names follow the stress-point axes: MinY and MaxY are the two flange tips, MinZ is
        // the web bottom and MaxZ is the flange top, all after the centroid move.
        var topY = Shape.MinY();
        var bottomY = Shape.MaxY();
        var leftZ = Shape.MinZ();
        var rightZ = Shape.MaxZ();
        // A single calculator, built from this section, is shared by every point.
        var taumxTCalculator = ITauMxTCalculator.Create(this);

        // The left flange tip on the top face; the tip and web-bottom points use the overload that
        // takes numbers rather than a shape.
        var flTopL = new StressPoint(topY, rightZ, FlangeThickness, double.NaN, A, Iy, Iz, It, Iomega,
            0, 0, double.NaN, taumxTCalculator);

        // The midpoint of the tips less half the web thickness lies directly above the left web
        // face.
        var pt3CoordY = (topY + bottomY) / 2 - WebThickness / 2;
        var pt3CoordZ = rightZ;
        var pt3 = new Coordinate(pt3CoordY, pt3CoordZ);
        // The region between the tip and this point: the left outstand rectangle, closed through
        // the web-face corner under the flange.
        var inner_x1 = new Shape
        (
            new List<Line>
            {
                Shape.SubShapes[0].Lines[0],
                Shape.SubShapes[0].Lines[1],
                new StraightLine(Shape.SubShapes[0].Lines[1].End, pt3, LineType.ExternalTop),
                new StraightLine(pt3, Shape.SubShapes[0].Lines[0].Start, LineType.Internal)
            },
            ShapeType.Filled
        );
        var flTopR = new StressPoint(pt3CoordY, pt3CoordZ, FlangeThickness, double.NaN, A, Iy, Iz, It, Iomega,
            inner_x1, taumxTCalculator, double.NaN);

        // The centre of the top face; inner_x2 is the left half of the flange up to the centre
        // line, closed through a point on its underside.
        var pt13CoordY = (topY + bottomY) / 2;
        var pt13CoordZ = rightZ;
        var pt13 = new Coordinate(pt13CoordY, pt13CoordZ);
        var pt14CoordY = pt13CoordY;
        var pt14CoordZ = rightZ - FlangeThickness;
        var pt14 = new Coordinate(pt14CoordY, pt14CoordZ);
        var inner_x2 = new Shape
        (
            new List<Line>
            {
                Shape.SubShapes[0].Lines[0],
                Shape.SubShapes[0].Lines[1],
                new StraightLine(Shape.SubShapes[0].Lines[1].End, pt13, LineType.ExternalTop),
                new StraightLine(pt13, pt14, LineType.Internal),
                new StraightLine(pt14, Shape.SubShapes[0].Lines[0].Start, LineType.Internal)
            },
            ShapeType.Filled
        );
        var flT = new StressPoint(pt13CoordY, pt13CoordZ, FlangeThickness, double.NaN, A, Iy, Iz, It, Iomega,
            inner_x2, taumxTCalculator, double.NaN);

        // The mirror of the left outstand: a point on the top face above the right web face, with
        // a rectangle built from the flange's right edge and underside.
        var pt6CoordY = (topY + bottomY) / 2 + WebThickness / 2;
        var pt6CoordZ = rightZ;
        var pt6 = new Coordinate(pt6CoordY, pt6CoordZ);
        var inner_x3 = new Shape
        (
            new List<Line>
            {
                new StraightLine(pt6, Shape.SubShapes[0].Lines[3].Start, LineType.ExternalTop),
                Shape.SubShapes[0].Lines[3],
                Shape.SubShapes[0].Lines[4],
                new StraightLine(Shape.SubShapes[0].Lines[4].End, pt6, LineType.Internal)
            },
            ShapeType.Filled
        );
        var flTopRT = new StressPoint(pt6CoordY, pt6CoordZ, FlangeThickness, double.NaN, A, Iy, Iz, It, Iomega,
            inner_x3, taumxTCalculator, double.NaN);

        var flTopRB = new StressPoint(bottomY, rightZ, FlangeThickness, double.NaN, A, Iy, Iz, It, Iomega,
            0, 0, double.NaN, taumxTCalculator);

        // The top of the web at the centre line, one flange thickness below the top; this point is
        // given the whole flange part.
        var webtc = rightZ - FlangeThickness;
        var webTop = new StressPoint((topY + bottomY) / 2, webtc, WebThickness, double.NaN, A, Iy, Iz, It, Iomega,
            Shape.SubShapes[0], taumxTCalculator, double.NaN);

        // Takes 0 as both the web centre line and the level of this point. The region is the
        // flange plus the web above that level, closed by a cut across the web thickness.
        var webCCoordY = 0.0;
        var webCCoordZ = 0.0;
        var pt10 = new Coordinate(webCCoordY - WebThickness / 2, webCCoordZ);
        var pt9 = new Coordinate(webCCoordY + WebThickness / 2, webCCoordZ);
        var inner_lx3 = new Shape
        (
            new List<Line>
            {
                new StraightLine(pt10, Shape.SubShapes[0].Lines[0].Start, LineType.ExternalLeft),
                Shape.SubShapes[0].Lines[0],
                Shape.SubShapes[0].Lines[1],
                Shape.SubShapes[0].Lines[2],
                Shape.SubShapes[0].Lines[3],
                Shape.SubShapes[0].Lines[4],
                new StraightLine(Shape.SubShapes[0].Lines[4].End, pt9, LineType.ExternalRight),
                new StraightLine(pt9, pt10, LineType.Internal)
            },
            ShapeType.Filled
        );
        var webC = new StressPoint(webCCoordY, webCCoordZ, WebThickness, double.NaN, A, Iy, Iz, It, Iomega,
            inner_lx3, taumxTCalculator, double.NaN);

        // The same form of region, cut at half the total depth above the web bottom; a depth of
        // 0.300 puts the cut 0.150 above it.
        var webBRCoordY = 0.0;
        var webBRCoordZ = leftZ + Depth / 2;
        var pt178 = new Coordinate(webBRCoordY - WebThickness / 2, webBRCoordZ);
        var pt177 = new Coordinate(webBRCoordY + WebThickness / 2, webBRCoordZ);
        var inner_x4 = new Shape
        (
            new List<Line>
            {
                new StraightLine(pt178, Shape.SubShapes[0].Lines[0].Start, LineType.ExternalLeft),
                Shape.SubShapes[0].Lines[0],
                Shape.SubShapes[0].Lines[1],
                Shape.SubShapes[0].Lines[2],
                Shape.SubShapes[0].Lines[3],
                Shape.SubShapes[0].Lines[4],
                new StraightLine(Shape.SubShapes[0].Lines[4].End, pt177, LineType.ExternalRight),
                new StraightLine(pt177, pt178, LineType.Internal)
            },
            ShapeType.Filled
        );
        var webBR = new StressPoint(webBRCoordY, webBRCoordZ, WebThickness, double.NaN, A, Iy, Iz, It, Iomega,
            inner_x4, taumxTCalculator, double.NaN);

        var webBC = new StressPoint(0, leftZ, WebThickness, double.NaN, A, Iy, Iz, It, Iomega,
            0, 0, 0, taumxTCalculator);

        // GetSubPanels relies on this order through its indices.
        return
        [
            flTopL, flTopR, flT, flTopRT, flTopRB, webTop, webC, webBR, webBC
        ];
    }
    
    /// <inheritdoc />
    protected override bool GeometryIsValid()
    {
        // The flange must be thinner than the depth and the web narrower than the width; equal
        // values also fail.
        if (Depth - FlangeThickness <= 0) return false;
        if (Width - WebThickness <= 0) return false;

        return true;
    }

    /// <summary>
    /// Placed on the 0 centre line at the flange's mid-thickness, since MaxZ is the top face: a
    /// 0.010 flange puts it 0.005 below the top.
    /// </summary>
    protected override Coordinate GetSharCenter()
    {
        // Assuming it is perfectly simmetrical according to Y axis
        // To calculate the shear center take the analytical formulation
        // for a T section and move it 
        var Yv = Shape.MaxZ() - (FlangeThickness / 2);
        return new Coordinate(0, Yv);
    }

    /// <summary>
    /// Sums b·t³/3 over flange and web, taking the web length up to the flange's mid-thickness.
    /// Defaults: (0.2·0.010³ + 0.295·0.014³)/3 ≈ 3.365e-7.
    /// </summary>
    protected override double GetTorsionalConstant()
    {
        var b = Width;
        var st = FlangeThickness;
        var w = WebThickness;
        var ht = Depth - (st / 2.0);

        return (b * Math.Pow(st, 3) + ht * Math.Pow(w,3))/ 3;

    }

    /// <summary>
    /// Uses the same ht; the defaults give about 5.56e-11 for the flange plus 1.957e-9 for the web,
    /// roughly 2.01e-9 in all.
    /// </summary>
    protected override double GetWarpingConstant()
    {
        var b = Width;
        var st = FlangeThickness;
        var w = WebThickness;
        var ht = Depth - (st / 2.0);
        return Math.Pow(b, 3) * Math.Pow(st, 3) / 144 + Math.Pow(ht, 3) * Math.Pow(w, 3) / 36;
    }

    /// <inheritdoc/>
    protected override double GetStrongAxisShearArea()
    {
        // Eurocode 3 Indications from table 3.1 paragraph 5.11.4
        return WebThickness*(Depth-0.5*FlangeThickness);
    }
    /// <inheritdoc/>
    protected override double GetWeakAxisShearArea()
    {
        // 5/6.0 forces floating-point division, where 5/6 alone would be integer 0. Defaults:
        // 0.8333·0.2·0.010 ≈ 0.001667.
        return (5/6.0)*Width*FlangeThickness;
    }
    #endregion Methods from IDoubleSymmetricSection
}
