/*
 * Builds a finite-element model of a closed box section: a full-width bottom plate, two webs and a
 * top plate of TopFlangeWidth, spanning -Depth / 2 to Depth / 2 in the second coordinate. One
 * constructor takes each bottom outstand separately; the other splits a total bottom width evenly
 * and delegates to it. CreateNodes places 44 nodes, and CreateElements joins them into ten
 * elements that share node objects at every web-plate junction. CreateStressPoints reads the built
 * elements and the centre of gravity, so nodes, material and elements must be in place first.
 */
using System;
using System.Collections.Generic;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

internal class HSQSection : Section
{
    /// <summary>
    /// Every check throws ArgumentOutOfRangeException naming the parameter, for NaN, for values at
    /// or above double.MaxValue (positive infinity included) and for values at or below zero.
    /// </summary>
    public HSQSection(double depth, double topFlangeWidth, double bottomLeftFlangeWidth, double bottomRightFlangeWidth, double topFlangeThickness, double bottomFlangeThickness, double webThickness)
    {
        if (double.IsNaN(depth) || depth <= 0 || depth >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(depth), $"'{depth}' is not a valid input");

        Depth = depth;

        if (double.IsNaN(topFlangeWidth) || topFlangeWidth <= 0 || topFlangeWidth >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(topFlangeWidth), $"'{topFlangeWidth}' is not a valid input");

        TopFlangeWidth = topFlangeWidth;

        // Only the two bottom outstands accept zero.
        if (double.IsNaN(bottomLeftFlangeWidth) || bottomLeftFlangeWidth < 0 || bottomLeftFlangeWidth >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(bottomLeftFlangeWidth), $"'{bottomLeftFlangeWidth}' is not a valid input");

        BottomLeftFlangeWidth = bottomLeftFlangeWidth;

        if (double.IsNaN(bottomRightFlangeWidth) || bottomRightFlangeWidth < 0 || bottomRightFlangeWidth >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(bottomRightFlangeWidth), $"'{bottomRightFlangeWidth}' is not a valid input");

        BottomRightFlangeWidth = bottomRightFlangeWidth;

        if (double.IsNaN(topFlangeThickness) || topFlangeThickness <= 0 || topFlangeThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(topFlangeThickness), $"'{topFlangeThickness}' is not a valid input");

        TopFlangeThickness = topFlangeThickness;

        if (double.IsNaN(bottomFlangeThickness) || bottomFlangeThickness <= 0 || bottomFlangeThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(bottomFlangeThickness), $"'{bottomFlangeThickness}' is not a valid input");

        BottomFlangeThickness = bottomFlangeThickness;

        if (double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(webThickness), $"'{webThickness}' is not a valid input");

        WebThickness = webThickness;
    }

    /// <summary>
    /// Each side gets half the excess of bottomFlangeWidth over topFlangeWidth: 500 and 300 give
    /// outstands of 100 each. A bottom width narrower than the top makes both halves negative, so
    /// the main constructor throws for bottomLeftFlangeWidth.
    /// </summary>
    public HSQSection(double depth, double topFlangeWidth, double bottomFlangeWidth, double topFlangeThickness, double bottomFlangeThickness, double webThickness)
        : this(
            depth,
            topFlangeWidth,
            (bottomFlangeWidth - topFlangeWidth) / 2,
            (bottomFlangeWidth - topFlangeWidth) / 2,
            topFlangeThickness,
            bottomFlangeThickness,
            webThickness
            )
    {
    }

    public double Depth { get; }
    public double TopFlangeWidth { get; }
    /// <summary>
    /// The value is derived rather than stored, so it always equals the top width plus both
    /// outstands; the 500 / 300 example gives 300 + 100 + 100 = 500.
    /// </summary>
    public double BottomFlangeWidth => TopFlangeWidth + BottomRightFlangeWidth + BottomLeftFlangeWidth;
    public double BottomLeftFlangeWidth { get; }
    public double BottomRightFlangeWidth { get; }
    public double TopFlangeThickness { get; }
    public double BottomFlangeThickness { get; }
    public double WebThickness { get; }

    /// <summary>
    /// By coordinates, 0 and 1 are the left and right bottom outstands, 2 is the bottom plate
    /// between the webs' inner faces, and 3 is the top plate between them. 4 and 5 are the webs,
    /// and 6 to 9 are the four-node blocks where each web meets the bottom and top plates.
    /// </summary>
    Element BottomLeftFlange => Elements[0];
    Element BottomRightFlange => Elements[1];
    Element BottomMiddleFlange => Elements[2];
    Element TopFlange => Elements[3];
    Element LeftWeb => Elements[4];
    Element RightWeb => Elements[5];
    Element BottomLeftConnection => Elements[6];
    Element BottomRightConnection => Elements[7];
    Element TopLeftConnection => Elements[8];
    Element TopRightConnection => Elements[9];

    /// <summary>
    /// The webs reuse plate nodes (2 and 19 on the left, 11 and 18 on the right, 24 and 25 at the
    /// top), so shared node objects are what connect the webs to the plates. Any index change in
    /// CreateNodes must be mirrored here.
    /// </summary>
    protected override ElementCollection CreateElements(ElementCollectionBuilder builder)
    {
        return builder
                .WithElement(Nodes[0], Nodes[1], Nodes[2], Nodes[3], Nodes[4], Nodes[5], Nodes[6], Nodes[7], Material, use4IntegrationPoints: true)
                .WithElement(Nodes[8], Nodes[9], Nodes[10], Nodes[11], Nodes[12], Nodes[13], Nodes[14], Nodes[15], Material, use4IntegrationPoints: true)
                .WithElement(Nodes[16], Nodes[17], Nodes[18], Nodes[19], Nodes[20], Nodes[21], Nodes[22], Nodes[23], Material, use4IntegrationPoints: true)
                .WithElement(Nodes[24], Nodes[25], Nodes[26], Nodes[27], Nodes[28], Nodes[29], Nodes[30], Nodes[31], Material, use4IntegrationPoints: true)
                .WithElement(Nodes[19], Nodes[24], Nodes[32], Nodes[2], Nodes[33], Nodes[34], Nodes[35], Nodes[36], Material, use4IntegrationPoints: true)
                .WithElement(Nodes[11], Nodes[37], Nodes[25], Nodes[18], Nodes[38], Nodes[39], Nodes[40], Nodes[41], Material, use4IntegrationPoints: true)
                .WithElement(Nodes[1], Nodes[16], Nodes[19], Nodes[2], Material)
                .WithElement(Nodes[17], Nodes[8], Nodes[11], Nodes[18], Material)
                .WithElement(Nodes[32], Nodes[24], Nodes[27], Nodes[42], Material)
                .WithElement(Nodes[25], Nodes[37], Nodes[43], Nodes[26], Material)
                .Build();
    }

    protected override Material CreateMaterial()
    {
        const double G = 7.93e10;
        const double E0 = 2.1e11;
        return new Material(E0, G);
    }

    protected override NodeCollection CreateNodes()
    {
        // x1 and x7 are the bottom and top in the second coordinate. Across the first coordinate,
        // x2 is the bottom plate's left edge and x3 and x4 are the left web's outer and inner
        // faces. x8 and x5 are the right web's inner and outer faces, and x6 is the bottom plate's
        // right edge.
        double x1 = -Depth / 2;
        double x2 = -TopFlangeWidth / 2 - BottomLeftFlangeWidth;
        double x3 = -TopFlangeWidth / 2;
        double x5 = TopFlangeWidth / 2;
        double x6 = TopFlangeWidth / 2 + BottomRightFlangeWidth;
        double x7 = Depth / 2;
        // For TopFlangeWidth 300 and WebThickness 10, x4 = -140 and x8 = 140, so the plates
        // between the webs span 280.
        double x4 = -TopFlangeWidth / 2 + WebThickness;
        double x8 = TopFlangeWidth / 2 - WebThickness;

        // Nodes come in groups of four rectangle corners followed by four third points on the long
        // edges: 0 to 7 are the left outstand, 8 to 15 the right outstand, 16 to 23 the bottom
        // middle and 24 to 31 the top middle. Nodes 32 to 43 add the remaining web and top-corner
        // points.
        return NodeCollection.NewBuilder()
                .WithNode(new Coordinate(x2, x1))
                .WithNode(new Coordinate(x3, x1))
                .WithNode(new Coordinate(x3, x1 + BottomFlangeThickness))
                .WithNode(new Coordinate(x2, x1 + BottomFlangeThickness))

                .WithNode(new Coordinate((2 * x2 + x3) / 3, x1))
                .WithNode(new Coordinate((x2 + 2 * x3) / 3, x1))
                .WithNode(new Coordinate((x2 + 2 * x3) / 3, x1 + BottomFlangeThickness))
                .WithNode(new Coordinate((2 * x2 + x3) / 3, x1 + BottomFlangeThickness))

                .WithNode(new Coordinate(x5, x1))
                .WithNode(new Coordinate(x6, x1))
                .WithNode(new Coordinate(x6, x1 + BottomFlangeThickness))
                .WithNode(new Coordinate(x5, x1 + BottomFlangeThickness))

                .WithNode(new Coordinate((2 * x5 + x6) / 3, x1))
                .WithNode(new Coordinate((x5 + 2 * x6) / 3, x1))
                .WithNode(new Coordinate((x5 + 2 * x6) / 3, x1 + BottomFlangeThickness))
                .WithNode(new Coordinate((2 * x5 + x6) / 3, x1 + BottomFlangeThickness))

                .WithNode(new Coordinate(x4, x1))
                .WithNode(new Coordinate(x8, x1))
                .WithNode(new Coordinate(x8, x1 + BottomFlangeThickness))
                .WithNode(new Coordinate(x4, x1 + BottomFlangeThickness))

                .WithNode(new Coordinate((2 * x4 + x8) / 3, x1))
                .WithNode(new Coordinate((x4 + 2 * x8) / 3, x1))
                .WithNode(new Coordinate((x4 + 2 * x8) / 3, x1 + BottomFlangeThickness))
                .WithNode(new Coordinate((2 * x4 + x8) / 3, x1 + BottomFlangeThickness))

                .WithNode(new Coordinate(x4, x7 - TopFlangeThickness))
                .WithNode(new Coordinate(x8, x7 - TopFlangeThickness))
                .WithNode(new Coordinate(x8, x7))
                .WithNode(new Coordinate(x4, x7))

                .WithNode(new Coordinate((2 * x4 + x8) / 3, x7 - TopFlangeThickness))
                .WithNode(new Coordinate((x4 + 2 * x8) / 3, x7 - TopFlangeThickness))
                .WithNode(new Coordinate((x4 + 2 * x8) / 3, x7))
                .WithNode(new Coordinate((2 * x4 + x8) / 3, x7))


                .WithNode(new Coordinate(x3, x7 - TopFlangeThickness))

                .WithNode(new Coordinate(x4, (2 * (x1 + BottomFlangeThickness) + (x7 - TopFlangeThickness)) / 3))
                .WithNode(new Coordinate(x4, ((x1 + BottomFlangeThickness) + 2 * (x7 - TopFlangeThickness)) / 3))

                .WithNode(new Coordinate(x3, ((x1 + BottomFlangeThickness) + 2 * (x7 - TopFlangeThickness)) / 3))
                .WithNode(new Coordinate(x3, (2 * (x1 + BottomFlangeThickness) + (x7 - TopFlangeThickness)) / 3))

                .WithNode(new Coordinate(x5, x7 - TopFlangeThickness))

                .WithNode(new Coordinate(x5, (2 * (x1 + BottomFlangeThickness) + (x7 - TopFlangeThickness)) / 3))
                .WithNode(new Coordinate(x5, ((x1 + BottomFlangeThickness) + 2 * (x7 - TopFlangeThickness)) / 3))

                .WithNode(new Coordinate(x8, ((x1 + BottomFlangeThickness) + 2 * (x7 - TopFlangeThickness)) / 3))
                .WithNode(new Coordinate(x8, (2 * (x1 + BottomFlangeThickness) + (x7 - TopFlangeThickness)) / 3))

                .WithNode(new Coordinate(x3, x7))
                .WithNode(new Coordinate(x5, x7))

                .Build();
    }

    protected override IEnumerable<StressPoint> CreateStressPoints()
    {
        // Computing the centre of gravity and sampling LeftWeb here needs the elements already
        // built.
        double g0 = GetCenterOfGravety().Z;
        double z1 = LeftWeb.GetCoordinate(-1, 0).Z;
        double z2 = LeftWeb.GetCoordinate(1, 0).Z;

        // f is the distance in Z between LeftWeb's local centre and the centre of gravity, in
        // units of half the web's Z span between local ends -1 and 1. With the evenly spaced web
        // nodes, w = -f clamped to -1..1 is the local position matching g0, pinned to a web end
        // when g0 lies beyond it. For example, z1 = -80, z2 = 180, centre 50 and g0 = 20 give f =
        // 30 / 130 ≈ 0.23 and w ≈ -0.23.
        double f = (LeftWeb.GetCoordinate(0, 0).Z - g0) / ((z2 - z1) / 2);
        double w = Math.Max(Math.Min(0 - f, 1), -1);

        // There are eighteen points: three along the top plate, then three on each web at local 1,
        // w and -1, with the right web using -1 across where the left uses 1. The bottom outstand
        // ends follow, along with both bottom junction blocks at local (0, -1) with
        // BottomFlangeThickness as an extra argument, and three points across the bottom middle
        // plate.
        return new List<StressPoint> {
             CreateStressPoint(TopFlange,-1,1),
             CreateStressPoint(TopFlange,0,1),
             CreateStressPoint(TopFlange,1,1),

             CreateStressPoint(LeftWeb,1,1),
             CreateStressPoint(RightWeb,1,-1),
             CreateStressPoint(LeftWeb,w,1),
             CreateStressPoint(RightWeb,w,-1),
             CreateStressPoint(LeftWeb,-1,1),
             CreateStressPoint(RightWeb,-1,-1),

             CreateStressPoint(BottomLeftFlange,-1,-1),
             CreateStressPoint(BottomLeftFlange,1,-1),

             CreateStressPoint(BottomLeftConnection,0,-1,BottomFlangeThickness),

             CreateStressPoint(BottomMiddleFlange,-1,-1),
             CreateStressPoint(BottomMiddleFlange,0,-1),
             CreateStressPoint(BottomMiddleFlange,1,-1),

             CreateStressPoint(BottomRightConnection,0,-1,BottomFlangeThickness),

             CreateStressPoint(BottomRightFlange,-1,-1),
             CreateStressPoint(BottomRightFlange,1,-1)
        }.AsReadOnly();
    }

}
