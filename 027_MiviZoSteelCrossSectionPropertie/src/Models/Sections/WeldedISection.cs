/*
 * Models a welded I-section centred on the origin as seven elements: four eight-node flange
 * halves, an eight-node web and two four-node blocks where the web meets each flange. Either
 * constructor validates and stores the dimensions; the shorter one copies one width and thickness
 * to both flanges. CreateNodes places 36 nodes, and CreateElements joins them by index so
 * neighbouring elements share node objects along common edges. CreateStressPoints picks thirteen
 * points at flange tips, web faces and mid-web. Node order, element order and accessor indices
 * must change together.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

internal class WeldedISection : Section
{
    public WeldedISection(double depth, double bottomFlangeWidth, double bottomFlangeThickness,
        double topFlangeWidth, double topFlangeThickness, double webThickness)
    {
        // The same rule holds for every dimension: finite and positive, otherwise
        // ArgumentException names the parameter.
        if (Double.IsNaN(depth) || depth <= 0 || depth >= Double.MaxValue)
            throw new ArgumentException($"{depth} is not a valid input", nameof(depth));
        Depth = depth;

        if (Double.IsNaN(bottomFlangeWidth) || bottomFlangeWidth <= 0 ||
            bottomFlangeWidth >= Double.MaxValue)
            throw new ArgumentException($"{bottomFlangeWidth} is not a valid input", nameof(bottomFlangeWidth));
        BottomFlangeWidth = bottomFlangeWidth;

        if (Double.IsNaN(bottomFlangeThickness) || bottomFlangeThickness <= 0 ||
            bottomFlangeThickness >= Double.MaxValue)
            throw new ArgumentException($"{bottomFlangeThickness} is not a valid input",
                nameof(bottomFlangeThickness));
        BottomFlangeThickness = bottomFlangeThickness;

        if (Double.IsNaN(topFlangeWidth) || topFlangeWidth <= 0 || topFlangeWidth >= Double.MaxValue)
            throw new ArgumentException($"{topFlangeWidth} is not a valid input", nameof(topFlangeWidth));
        TopFlangeWidth = topFlangeWidth;

        if (Double.IsNaN(topFlangeThickness) || topFlangeThickness <= 0 ||
            topFlangeThickness >= Double.MaxValue)
            throw new ArgumentException($"{topFlangeThickness} is not a valid input", nameof(topFlangeThickness));
        TopFlangeThickness = topFlangeThickness;

        if (Double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= Double.MaxValue)
            throw new ArgumentException($"{webThickness} is not a valid input", nameof(webThickness));
        WebThickness = webThickness;
    }

    /// <summary>
    /// In this symmetric form, one width and one flange thickness serve both flanges.
    /// </summary>
    public WeldedISection(double depth, double width, double flangeThickness,
        double webThickness)
    {
        if (Double.IsNaN(depth) || depth <= 0 || depth >= Double.MaxValue)
            throw new ArgumentException($"{depth} is not a valid input", nameof(depth));
        Depth = depth;

        if (Double.IsNaN(width) || width <= 0 || width >= Double.MaxValue)
            throw new ArgumentException($"{width} is not a valid input", nameof(width));
        BottomFlangeWidth = width;
        TopFlangeWidth = width;

        if (Double.IsNaN(flangeThickness) || flangeThickness <= 0 || flangeThickness >= Double.MaxValue)
            throw new ArgumentException($"{flangeThickness} is not a valid input", nameof(flangeThickness));
        BottomFlangeThickness = flangeThickness;
        TopFlangeThickness = flangeThickness;

        if (Double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= Double.MaxValue)
            throw new ArgumentException($"{webThickness} is not a valid input", nameof(webThickness));
        WebThickness = webThickness;
    }

    internal double Depth { get; }
    internal double BottomFlangeWidth { get; }
    internal double BottomFlangeThickness { get; }
    internal double TopFlangeWidth { get; }
    internal double TopFlangeThickness { get; }
    internal double WebThickness { get; }

    /// <summary>
    /// These indices follow the order of the WithElement calls in CreateElements.
    /// </summary>
    private Element BottomLeftFlange => Elements[0];
    private Element BottomRightFlange => Elements[1];
    private Element TopLeftFlange => Elements[2];
    private Element TopRightFlange => Elements[3];
    private Element Web => Elements[4];
    private Element BottomConnection => Elements[5];
    private Element TopConnection => Elements[6];

    /// <summary>
    /// Web nodes 11, 24, 17 and 2 are inner flange corners, so p runs up the web from Y1 +
    /// BottomFlangeThickness to Y2 − TopFlangeThickness, with r = -1 on x = X3 and r = 1 on x = X2.
    /// The blocks (1, 8, 11, 2) and (17, 24, 27, 18) fill the rectangles between the web faces
    /// inside each flange.
    /// </summary>
    protected override ElementCollection CreateElements(ElementCollectionBuilder builder)
    {
        // In each flange half, p runs along x from its left edge to its right edge, with r = -1 on
        // the lower face and r = 1 on the upper face. Nodes 0–7, 8–15, 16–23 and 24–31 are the
        // four halves, in EightNodeElement node order.
        return builder.WithElement(Nodes[0], Nodes[1], Nodes[2], Nodes[3], Nodes[4], Nodes[5], Nodes[6],
                Nodes[7],
                Material, true)
            .WithElement(Nodes[8], Nodes[9], Nodes[10], Nodes[11], Nodes[12], Nodes[13], Nodes[14], Nodes[15],
                Material, true)
            .WithElement(Nodes[16], Nodes[17], Nodes[18], Nodes[19], Nodes[20], Nodes[21], Nodes[22], Nodes[23],
                Material, true)
            .WithElement(Nodes[24], Nodes[25], Nodes[26], Nodes[27], Nodes[28], Nodes[29], Nodes[30], Nodes[31],
                Material, true)
            .WithElement(Nodes[11], Nodes[24], Nodes[17], Nodes[2], Nodes[32], Nodes[33], Nodes[34], Nodes[35],
                Material, true)
            .WithElement(Nodes[1], Nodes[8], Nodes[11], Nodes[2], Material)
            .WithElement(Nodes[17], Nodes[24], Nodes[27], Nodes[18], Material)
            .Build();
    }

    protected override Material CreateMaterial()
    {
        // The steel values are fixed, and no dimension affects them.
        double E = 210000000000; // Pa
        double G = 79300000000; // Pa

        return new Material(E, G);
    }

    protected override NodeCollection CreateNodes()
    {
        // Y1 and Y2 are the bottom and top faces, X2 and X3 the web faces, and X1/X4 and X5/X6 the
        // bottom and top flange edges. E.g. depth 300, width 150, flange thickness 10 and web 6
        // give Y1 = −150, X1 = −75 and X2 = −3.
        var Y1 = -Depth / 2;
        var X1 = -BottomFlangeWidth / 2;
        var X2 = -WebThickness / 2;
        var X3 = WebThickness / 2;
        var X4 = BottomFlangeWidth / 2;
        var Y2 = Depth / 2;
        var X5 = -TopFlangeWidth / 2;
        var X6 = TopFlangeWidth / 2;

        // Third-point nodes use (2a + b)/3 and (a + 2b)/3, so in that example nodes 4 and 5 sit at
        // x = −51 and −27, splitting the 72 between X1 and X2 into 24s. Nodes 32–35 split the web
        // from y = −140 to 140 at ≈ −46.67 and 46.67.
        return NodeCollection.NewBuilder()
            .WithNode(new(X1, Y1))
            .WithNode(new(X2, Y1))
            .WithNode(new(X2, Y1 + BottomFlangeThickness))
            .WithNode(new(X1, Y1 + BottomFlangeThickness))
            .WithNode(new((2 * X1 + X2) / 3, Y1))
            .WithNode(new((X1 + 2 * X2) / 3, Y1))
            .WithNode(new((X1 + 2 * X2) / 3, Y1 + BottomFlangeThickness))
            .WithNode(new((2 * X1 + X2) / 3, Y1 + BottomFlangeThickness))
            .WithNode(new(X3, Y1))
            .WithNode(new(X4, Y1))
            .WithNode(new(X4, Y1 + BottomFlangeThickness))
            .WithNode(new(X3, Y1 + BottomFlangeThickness))
            .WithNode(new((2 * X3 + X4) / 3, Y1))
            .WithNode(new((X3 + 2 * X4) / 3, Y1))
            .WithNode(new((X3 + 2 * X4) / 3, Y1 + BottomFlangeThickness))
            .WithNode(new((2 * X3 + X4) / 3, Y1 + BottomFlangeThickness))
            .WithNode(new(X5, Y2 - TopFlangeThickness))
            .WithNode(new(X2, Y2 - TopFlangeThickness))
            .WithNode(new(X2, Y2))
            .WithNode(new(X5, Y2))
            .WithNode(new((2 * X5 + X2) / 3, Y2 - TopFlangeThickness))
            .WithNode(new((X5 + 2 * X2) / 3, Y2 - TopFlangeThickness))
            .WithNode(new((X5 + 2 * X2) / 3, Y2))
            .WithNode(new((2 * X5 + X2) / 3, Y2))
            .WithNode(new(X3, Y2 - TopFlangeThickness))
            .WithNode(new(X6, Y2 - TopFlangeThickness))
            .WithNode(new(X6, Y2))
            .WithNode(new(X3, Y2))
            .WithNode(new((2 * X3 + X6) / 3, Y2 - TopFlangeThickness))
            .WithNode(new((X3 + 2 * X6) / 3, Y2 - TopFlangeThickness))
            .WithNode(new((X3 + 2 * X6) / 3, Y2))
            .WithNode(new((2 * X3 + X6) / 3, Y2))
            .WithNode(new(X3, (2 * (Y1 + BottomFlangeThickness) + (Y2 - TopFlangeThickness)) / 3))
            .WithNode(new(X3, (Y1 + BottomFlangeThickness + 2 * (Y2 - TopFlangeThickness)) / 3))
            .WithNode(new(X2, (Y1 + BottomFlangeThickness + 2 * (Y2 - TopFlangeThickness)) / 3))
            .WithNode(new(X2, (2 * (Y1 + BottomFlangeThickness) + (Y2 - TopFlangeThickness)) / 3))
            .Build();
    }

    protected override IEnumerable<StressPoint> CreateStressPoints()
    {
        // Taking the numbers as p and r, the flange points are outer-face tips and web-face
        // corners; e.g. TopLeftFlange (−1, 1) is (X5, Y2). The connection points also pass their
        // flange thickness. Web (1, 0) and (−1, 0) lie on x = 0 at the top-flange underside and
        // the bottom-flange top face, and (0, 0) lies midway between them.
        return new List<StressPoint>
        {
            CreateStressPoint(TopLeftFlange, -1, 1),
            CreateStressPoint(TopLeftFlange, 1, 1),

            CreateStressPoint(TopConnection, 0, 1, TopFlangeThickness),

            CreateStressPoint(TopRightFlange, -1, 1),
            CreateStressPoint(TopRightFlange, 1, 1),

            CreateStressPoint(BottomLeftFlange, -1, -1),
            CreateStressPoint(BottomLeftFlange, 1, -1),

            CreateStressPoint(BottomConnection, 0, -1, BottomFlangeThickness),

            CreateStressPoint(BottomRightFlange, -1, -1),
            CreateStressPoint(BottomRightFlange, 1, -1),

            CreateStressPoint(Web, 1, 0),
            CreateStressPoint(Web, -1, 0),
            CreateStressPoint(Web, 0, 0),
        }.AsReadOnly();
    }
}
