/*
 * Models a closed rectangular box whose four walls share one thickness. The constructor checks the
 * dimensions, and the overrides then supply the pieces: 32 nodes on a six-by-six grid centred on
 * the origin, unit material constants, eight elements and an empty stress point list.
 * CreateElements reads Nodes and Material, so both must already be set when it runs. Its node
 * indices depend on the exact order of the WithNode calls in CreateNodes.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

internal class BoxSection : Section
{
    internal BoxSection(double width, double depth, double thickness)
    {
        // Thickness is checked first because the width and depth checks compare against it; values
        // of double.MaxValue or more, including positive infinity, are rejected.
        if (double.IsNaN(thickness) || thickness <= 0 || thickness >= double.MaxValue)
            throw new ArgumentException($"{thickness} is not a valid input", nameof(thickness));

        // Width must exceed thickness so that the six Y values below stay in strictly increasing
        // order.
        if (double.IsNaN(width) || width <= thickness || width >= double.MaxValue)
            throw new ArgumentException($"{width} is not a valid input", nameof(width));

        if (double.IsNaN(depth) || depth <= thickness || depth >= double.MaxValue)
            throw new ArgumentException($"{depth} is not a valid input", nameof(depth));


        Width = width;
        Depth = depth;
        Thickness = thickness;
    }

    internal double Width { get; }
    internal double Depth { get; }
    internal double Thickness { get; }

    protected override NodeCollection CreateNodes()
    {
        // Walls are centred on Y = ±Width/2 and each spans one thickness; the middle two values
        // split the inner span Width − Thickness into thirds. Width 200 and thickness 10 give
        // −105, −95, −31.67, 31.67, 95 and 105.
        var nodeYCoordinates = new List<double>()
            {
                -Width / 2 - Thickness / 2,
                -Width / 2 + Thickness / 2,
                -(Width / 2 - Thickness / 2) / 3,
                (Width / 2 - Thickness / 2) / 3,
                Width / 2 - Thickness / 2,
                Width / 2 + Thickness / 2
            };

        // Same pattern along Z around ±Depth/2: depth 300 and thickness 10 give −155, −145,
        // −48.33, 48.33, 145 and 155.
        var nodeZCoordinates = new List<double>()
            {
                -Depth / 2 - Thickness / 2,
                -Depth / 2 - Thickness / 2 + Thickness,
                -Depth / 2 - Thickness / 2 + Thickness + (Depth - Thickness) / 3,
                -Depth / 2 - Thickness / 2 + Thickness + 2 * (Depth - Thickness) / 3,
                -Depth / 2 - Thickness / 2 + Thickness + (Depth - Thickness),
                -Depth / 2 - Thickness / 2 + 2 * Thickness + (Depth - Thickness)
            };

        // Nodes are added column by column in Y. Columns 0, 1, 4 and 5 take all six Z values,
        // while columns 2 and 3 take only Z rows 0, 1, 4 and 5. This gives index ranges 0–5, 6–11,
        // 12–15, 16–19, 20–25 and 26–31.
        return NodeCollection
            .NewBuilder()
            .WithNode(new(nodeYCoordinates[0], nodeZCoordinates[0]))
            .WithNode(new(nodeYCoordinates[0], nodeZCoordinates[1]))
            .WithNode(new(nodeYCoordinates[0], nodeZCoordinates[2]))
            .WithNode(new(nodeYCoordinates[0], nodeZCoordinates[3]))
            .WithNode(new(nodeYCoordinates[0], nodeZCoordinates[4]))
            .WithNode(new(nodeYCoordinates[0], nodeZCoordinates[5]))
            .WithNode(new(nodeYCoordinates[1], nodeZCoordinates[0]))
            .WithNode(new(nodeYCoordinates[1], nodeZCoordinates[1]))
            .WithNode(new(nodeYCoordinates[1], nodeZCoordinates[2]))
            .WithNode(new(nodeYCoordinates[1], nodeZCoordinates[3]))
            .WithNode(new(nodeYCoordinates[1], nodeZCoordinates[4]))
            .WithNode(new(nodeYCoordinates[1], nodeZCoordinates[5]))
            .WithNode(new(nodeYCoordinates[2], nodeZCoordinates[0]))
            .WithNode(new(nodeYCoordinates[2], nodeZCoordinates[1]))
            .WithNode(new(nodeYCoordinates[2], nodeZCoordinates[4]))
            .WithNode(new(nodeYCoordinates[2], nodeZCoordinates[5]))
            .WithNode(new(nodeYCoordinates[3], nodeZCoordinates[0]))
            .WithNode(new(nodeYCoordinates[3], nodeZCoordinates[1]))
            .WithNode(new(nodeYCoordinates[3], nodeZCoordinates[4]))
            .WithNode(new(nodeYCoordinates[3], nodeZCoordinates[5]))
            .WithNode(new(nodeYCoordinates[4], nodeZCoordinates[0]))
            .WithNode(new(nodeYCoordinates[4], nodeZCoordinates[1]))
            .WithNode(new(nodeYCoordinates[4], nodeZCoordinates[2]))
            .WithNode(new(nodeYCoordinates[4], nodeZCoordinates[3]))
            .WithNode(new(nodeYCoordinates[4], nodeZCoordinates[4]))
            .WithNode(new(nodeYCoordinates[4], nodeZCoordinates[5]))
            .WithNode(new(nodeYCoordinates[5], nodeZCoordinates[0]))
            .WithNode(new(nodeYCoordinates[5], nodeZCoordinates[1]))
            .WithNode(new(nodeYCoordinates[5], nodeZCoordinates[2]))
            .WithNode(new(nodeYCoordinates[5], nodeZCoordinates[3]))
            .WithNode(new(nodeYCoordinates[5], nodeZCoordinates[4]))
            .WithNode(new(nodeYCoordinates[5], nodeZCoordinates[5]))
            .Build();
    }

    protected override Material CreateMaterial()
    {
        // Both moduli are fixed at 1 for this section.
        return new Material(1, 1);
    }

    protected override ElementCollection CreateElements(Builders.ElementCollectionBuilder builder)
    {
        // The four eight-node elements are the bottom, right, top and left walls between the inner
        // grid lines. Each lists its four corners and then the four nodes at the thirds. The four
        // four-node elements are the thickness-by-thickness corner squares. Node 7, for example,
        // is shared by the bottom wall, the left wall and the bottom-left corner square.
        return builder
            .WithElement(Nodes[6], Nodes[20], Nodes[21], Nodes[7], Nodes[12], Nodes[16], Nodes[17], Nodes[13], Material, true)
            .WithElement(Nodes[27], Nodes[30], Nodes[24], Nodes[21], Nodes[28], Nodes[29], Nodes[23], Nodes[22], Material, true)
            .WithElement(Nodes[25], Nodes[11], Nodes[10], Nodes[24], Nodes[19], Nodes[15], Nodes[14], Nodes[18], Material, true)
            .WithElement(Nodes[4], Nodes[1], Nodes[7], Nodes[10], Nodes[3], Nodes[2], Nodes[8], Nodes[9], Material, true)
            .WithElement(Nodes[0], Nodes[6], Nodes[7], Nodes[1], Material)
            .WithElement(Nodes[20], Nodes[26], Nodes[27], Nodes[21], Material)
            .WithElement(Nodes[30], Nodes[31], Nodes[25], Nodes[24], Material)
            .WithElement(Nodes[11], Nodes[5], Nodes[4], Nodes[10], Material)
            .Build();
    }

    protected override IEnumerable<StressPoint> CreateStressPoints()
    {
        // Supplies no stress points; the list is empty and read-only.
        return new List<StressPoint>().AsReadOnly();
    }
}
