/*
 * Models a welded angle as an eight-node vertical flange, an eight-node horizontal flange and a
 * four-node corner block, all sharing one steel material. The constructor stores four validated
 * dimensions. CreateNodes places sixteen nodes with the outer corner at the origin, and
 * CreateElements joins them by index. CreateStressPoints picks nine face points through the
 * element accessors. Node indices, element order and accessor indices depend on one another, so
 * they must change together.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

internal class WeldedAngle : Section
{
    public WeldedAngle(double height, double width, double verticalFlangeThickness,
        double hoizontalFlangeThickness)
    {
        // Every dimension must be a finite number above zero; NaN, zero, negatives, infinity and
        // Double.MaxValue itself throw ArgumentException naming the parameter.
        if (Double.IsNaN(height) || height <= 0 || height >= Double.MaxValue)
            throw new ArgumentException($"{height} is not a valid input", nameof(height));
        Height = height;

        if (Double.IsNaN(width) || width <= 0 || width >= Double.MaxValue)
            throw new ArgumentException($"{width} is not a valid input", nameof(width));
        Width = width;

        if (Double.IsNaN(verticalFlangeThickness) || verticalFlangeThickness <= 0 ||
            verticalFlangeThickness >= Double.MaxValue)
            throw new ArgumentException($"{verticalFlangeThickness} is not a valid input",
                nameof(verticalFlangeThickness));
        VerticalFlangeThickness = verticalFlangeThickness;

        if (Double.IsNaN(hoizontalFlangeThickness) || hoizontalFlangeThickness <= 0 ||
            hoizontalFlangeThickness >= Double.MaxValue)
            throw new ArgumentException($"{hoizontalFlangeThickness} is not a valid input",
                nameof(hoizontalFlangeThickness));
        HoizontalFlangeThickness = hoizontalFlangeThickness;
    }

    internal double Height { get; }
    internal double Width { get; }
    internal double VerticalFlangeThickness { get; }
    internal double HoizontalFlangeThickness { get; }

    /// <summary>
    /// These indices follow the order of the WithElement calls in CreateElements.
    /// </summary>
    private Element VerticalFlange => Elements[0];
    private Element HoizontalFlange => Elements[1];
    private Element Connection => Elements[2];

    protected override ElementCollection CreateElements(ElementCollectionBuilder builder)
    {
        // In the vertical flange, p runs up from y = HoizontalFlangeThickness to Height, with r =
        // -1 on the inner face x = VerticalFlangeThickness and r = 1 on x = 0. In the horizontal
        // flange, p runs along x from VerticalFlangeThickness to Width, with r = -1 at y = 0 and r
        // = 1 at y = HoizontalFlangeThickness. Nodes 0–3 form the corner block.
        return builder.WithElement(Nodes[2], Nodes[4], Nodes[5], Nodes[3], Nodes[6], Nodes[7], Nodes[8],
                Nodes[9], Material, true)
            .WithElement(Nodes[1], Nodes[10], Nodes[11], Nodes[2], Nodes[12], Nodes[13], Nodes[14], Nodes[15],
                Material, true)
            .WithElement(Nodes[0], Nodes[1], Nodes[2], Nodes[3], Material)
            .Build();
    }

    protected override Material CreateMaterial()
    {
        // The steel constants are fixed and do not depend on the dimensions.
        double E = 210000000000; // Pa
        double G = 79300000000; // Pa
        return new Material(E, G);
    }

    protected override NodeCollection CreateNodes()
    {
        // Each leg beyond the corner block is split into thirds for the p = ±1/3 nodes. E.g.
        // Height 100 and horizontal thickness 10 give hFlangeHeight 30, putting nodes 6 and 9 at y
        // = 40 and nodes 7 and 8 at y = 70.
        var hFlangeHeight = (Height - HoizontalFlangeThickness) / 3;
        var vFlangeWidth = (Width - VerticalFlangeThickness) / 3;

        return NodeCollection.NewBuilder()
            .WithNode(new(0, 0))
            .WithNode(new(VerticalFlangeThickness, 0))
            .WithNode(new(VerticalFlangeThickness, HoizontalFlangeThickness))
            .WithNode(new(0, HoizontalFlangeThickness))
            .WithNode(new(VerticalFlangeThickness, Height))
            .WithNode(new(0, Height))
            .WithNode(new(VerticalFlangeThickness, HoizontalFlangeThickness + hFlangeHeight))
            .WithNode(new(VerticalFlangeThickness, HoizontalFlangeThickness + 2 * hFlangeHeight))
            .WithNode(new(0, HoizontalFlangeThickness + 2 * hFlangeHeight))
            .WithNode(new(0, HoizontalFlangeThickness + hFlangeHeight))
            .WithNode(new(Width, 0))
            .WithNode(new(Width, HoizontalFlangeThickness))
            .WithNode(new(VerticalFlangeThickness + vFlangeWidth, 0))
            .WithNode(new(VerticalFlangeThickness + (2 * vFlangeWidth), 0))
            .WithNode(new(VerticalFlangeThickness + (2 * vFlangeWidth), HoizontalFlangeThickness))
            .WithNode(new(VerticalFlangeThickness + vFlangeWidth, HoizontalFlangeThickness))
            .Build();
    }

    protected override IEnumerable<StressPoint> CreateStressPoints()
    {
        // These map mid-height y = Height/2 and mid-width x = Width/2 into each flange's p via p =
        // 2(y − t)/(L − t) − 1; e.g. Height 100 and thickness 10 give cX = 2/90 · 40 − 1 ≈ −0.111.
        var cX = 2d / (Height - HoizontalFlangeThickness) * (Height / 2 - HoizontalFlangeThickness) - 1;
        var cY = 2d / (Width - VerticalFlangeThickness) * (Width / 2 - VerticalFlangeThickness) - 1;

        // Taking the numbers as p and r, the points fall on the outer face x = 0 at the top,
        // mid-height and y = HoizontalFlangeThickness. Next come the corner block, with the
        // smaller thickness passed, and the bottom face y = 0 at x = VerticalFlangeThickness,
        // mid-width and Width. Last are the tips (VerticalFlangeThickness, Height) and (Width,
        // HoizontalFlangeThickness).
        return new List<StressPoint>(9)
        {
            CreateStressPoint(VerticalFlange, 1, 1),
            CreateStressPoint(VerticalFlange, cX, 1),
            CreateStressPoint(VerticalFlange, -1, 1),

            CreateStressPoint(Connection, -1, -1, Math.Min(VerticalFlangeThickness, HoizontalFlangeThickness)),

            CreateStressPoint(HoizontalFlange, -1, -1),
            CreateStressPoint(HoizontalFlange, cY, -1),
            CreateStressPoint(HoizontalFlange, 1, -1),

            CreateStressPoint(VerticalFlange, 1, -1),
            CreateStressPoint(HoizontalFlange, 1, 1),
        }.AsReadOnly();
    }
}
