/*
 * Models a cold-formed angle with a vertical flange at Y = 0..Thickness and a horizontal flange at
 * Z = 0..Thickness. A curved corner between them is centred at (OuterCornerRadius,
 * OuterCornerRadius). The constructor validates the four dimensions, CreateNodes places 20 nodes
 * and CreateElements joins them into three eight-node elements. CreateStressPoints then picks nine
 * points on those elements by local coordinates. The private element properties read Elements by
 * position, so they depend on the order of the WithElement calls.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

internal class ColdFormedAngle : Section
{
    public ColdFormedAngle(double height, double width, double thickness, double innerCornerRadius)
    {
        if (double.IsNaN(height) || height <= 0 || height >= double.MaxValue)
            throw new ArgumentException($"{height} is not a valid input", nameof(height));
        Height = height;

        if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
            throw new ArgumentException($"{width} is not a valid input", nameof(width));
        Width = width;

        if (double.IsNaN(thickness) || thickness <= 0 || thickness >= double.MaxValue)
            throw new ArgumentException($"{thickness} is not a valid input", nameof(thickness));
        Thickness = thickness;


        // A zero inner radius is allowed, unlike the other dimensions; OuterCornerRadius then
        // equals Thickness.
        if (double.IsNaN(innerCornerRadius) || innerCornerRadius < 0 || innerCornerRadius >= double.MaxValue)
            throw new ArgumentException($"{innerCornerRadius} is not a valid input", nameof(innerCornerRadius));
        InnerCornerRadius = innerCornerRadius;
    }

    internal double Height { get; }
    internal double Width { get; }
    internal double Thickness { get; }
    internal double InnerCornerRadius { get; }
    internal double OuterCornerRadius => InnerCornerRadius + Thickness;

    /// <summary>
    /// Indices 0, 1 and 2 match the order in CreateElements; reordering those calls changes which
    /// element each property returns.
    /// </summary>
    private Element VerticalFlange => Elements![0];
    private Element HoizontalFlange => Elements![1];
    private Element Connection => Elements![2];

    protected override ElementCollection CreateElements(Builders.ElementCollectionBuilder builder)
    {
        // Each element lists four corners and then four midside nodes. The corner element reuses
        // nodes 0 and 3 from the vertical flange and nodes 8 and 11 from the horizontal flange, so
        // it shares one edge with each.
        return builder
            .WithElement(Nodes[0], Nodes[1], Nodes[2], Nodes[3], Nodes[4], Nodes[5], Nodes[6], Nodes[7], Material, true)
            .WithElement(Nodes[8], Nodes[9], Nodes[10], Nodes[11], Nodes[12], Nodes[13], Nodes[14], Nodes[15], Material, true)
            .WithElement(Nodes[11], Nodes[0], Nodes[3], Nodes[8], Nodes[16], Nodes[17], Nodes[18], Nodes[19], Material, true)
            .Build();
    }

    protected override Material CreateMaterial()
    {
        // Fixed values, not taken from the constructor.
        var youngsModulus = 210e9;
        var shearModulus = 79.3e9;
        return new Material(youngsModulus, shearModulus);
    }

    protected override NodeCollection CreateNodes()
    {
        // Each straight flange beyond the bend is split into thirds. Height 100, width 80,
        // thickness 5 and inner radius 5 give OuterCornerRadius 10, a vertical segment of 30 and a
        // horizontal segment of about 23.33.
        var verticalSegment = (Height - OuterCornerRadius) / 3;
        var horizontalSegment = (Width - OuterCornerRadius) / 3;

        // Nodes 0–7 are the vertical flange and 8–15 the horizontal flange. Nodes 16–17 lie on the
        // inner arc at 60° and 30°, and 18–19 on the outer arc at 30° and 60°, with the angles
        // measured from the vertical flange side. With the numbers above, node 16 sits at (7.5,
        // 5.67) and node 18 at (1.34, 5).
        return NodeCollection
            .NewBuilder()
            .WithNode(new(Thickness, OuterCornerRadius))
            .WithNode(new(Thickness, Height))
            .WithNode(new(0, Height))
            .WithNode(new(0, OuterCornerRadius))
            .WithNode(new(Thickness, OuterCornerRadius + verticalSegment))
            .WithNode(new(Thickness, OuterCornerRadius + 2 * verticalSegment))
            .WithNode(new(0, OuterCornerRadius + 2 * verticalSegment))
            .WithNode(new(0, OuterCornerRadius + verticalSegment))
            .WithNode(new(OuterCornerRadius, 0))
            .WithNode(new(Width, 0))
            .WithNode(new(Width, Thickness))
            .WithNode(new(OuterCornerRadius, Thickness))
            .WithNode(new(OuterCornerRadius + horizontalSegment, 0))
            .WithNode(new(OuterCornerRadius + 2 * horizontalSegment, 0))
            .WithNode(new(OuterCornerRadius + 2 * horizontalSegment, Thickness))
            .WithNode(new(OuterCornerRadius + horizontalSegment, Thickness))
            .WithNode(new(OuterCornerRadius - Math.Cos(Math.PI / 3) * InnerCornerRadius, OuterCornerRadius - Math.Sin(Math.PI / 3) * InnerCornerRadius))
            .WithNode(new(OuterCornerRadius - Math.Cos(Math.PI / 6) * InnerCornerRadius, OuterCornerRadius - Math.Sin(Math.PI / 6) * InnerCornerRadius))
            .WithNode(new(OuterCornerRadius - Math.Cos(Math.PI / 6) * OuterCornerRadius, OuterCornerRadius - Math.Sin(Math.PI / 6) * OuterCornerRadius))
            .WithNode(new(OuterCornerRadius - Math.Cos(Math.PI / 3) * OuterCornerRadius, OuterCornerRadius - Math.Sin(Math.PI / 3) * OuterCornerRadius))
            .Build();
    }

    protected override IEnumerable<StressPoint> CreateStressPoints()
    {
        // Maps Height/2 - OuterCornerRadius from [0, Height - OuterCornerRadius] onto [-1, 1], so
        // height 100 and outer radius 10 give s ≈ -0.111. t does the same across the width, and
        // width 80 gives about -0.143.
        var s = 2 / (Height - OuterCornerRadius) * (Height / 2 - OuterCornerRadius) - 1;
        var t = 2 / (Width - OuterCornerRadius) * (Width / 2 - OuterCornerRadius) - 1;

        // The trailing numbers are list positions. Points 0–3 lie on the vertical flange, 4 on the
        // bend and 5–8 on the horizontal flange; s and t place points 2 and 6 between the flange
        // ends.
        var result = new List<StressPoint>
        {
            CreateStressPoint(VerticalFlange, 1, -1), //0
            CreateStressPoint(VerticalFlange, 1 , 1), //1
            CreateStressPoint(VerticalFlange, s, 1), //2
            CreateStressPoint(VerticalFlange, -1 , 1), //3
            CreateStressPoint(Connection, 0, 1), //4
            CreateStressPoint(HoizontalFlange, -1,-1), //5
            CreateStressPoint(HoizontalFlange, t,-1), //6
            CreateStressPoint(HoizontalFlange, 1,-1), //7
            CreateStressPoint(HoizontalFlange, 1,1), //8
        };

        return result.AsReadOnly();
    }
}
