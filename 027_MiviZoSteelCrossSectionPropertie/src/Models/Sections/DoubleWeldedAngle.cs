/*
 * Builds a finite-element model of two equal angles set back to back, mirrored about x = 0 with a
 * gap of Spacing between their inner faces. The constructor only validates and stores the
 * dimensions. The protected overrides then supply the material, nodes, elements and stress points.
 * CreateElements reads Nodes and Material, so both must be populated before it runs. Each angle is
 * meshed as two eight-node legs joined through a four-node corner block, and shared node objects
 * tie the pieces together.
 */
using System;
using System.Collections.Generic;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

internal class DoubleWeldedAngle : Section
{
    /// <summary>
    /// Indices 0 and 16 are (d1, 0) and (-d1, 0), the first node of each half, because each half
    /// adds exactly 16 nodes.
    /// </summary>
    protected override List<int> _constrainedNodes { get; } = new List<int>() { 0, 16 };
    public DoubleWeldedAngle(double height, double width, double verticalFlangeThickness, double hoizontalFlangeThickness, double spacing)
    {
        // Each check rejects NaN, zero, negatives and anything at or above double.MaxValue, which
        // includes positive infinity; the ArgumentException names the first parameter that fails.
        if (double.IsNaN(height) || height <= 0 || height >= double.MaxValue)
            throw new System.ArgumentException($"{height} is not a valid input", nameof(height));

        Height = height;

        if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
            throw new System.ArgumentException($"{width} is not a valid input", nameof(width));

        Width = width;

        if (double.IsNaN(verticalFlangeThickness) || verticalFlangeThickness <= 0 || verticalFlangeThickness >= double.MaxValue)
            throw new System.ArgumentException($"{verticalFlangeThickness} is not a valid input", nameof(verticalFlangeThickness));

        VerticalFlangeThickness = verticalFlangeThickness;

        if (double.IsNaN(hoizontalFlangeThickness) || hoizontalFlangeThickness <= 0 || hoizontalFlangeThickness >= double.MaxValue)
            throw new System.ArgumentException($"{hoizontalFlangeThickness} is not a valid input", nameof(hoizontalFlangeThickness));

        HoizontalFlangeThickness = hoizontalFlangeThickness;

        // Only Spacing may be zero, which puts both inner faces on x = 0.
        if (double.IsNaN(spacing) || spacing < 0 || spacing >= double.MaxValue)
            throw new System.ArgumentException($"{spacing} is not a valid input", nameof(spacing));

        Spacing = spacing;
    }

    internal double Height { get; }
    internal double Width { get; }
    internal double VerticalFlangeThickness { get; }
    internal double HoizontalFlangeThickness { get; }
    internal double Spacing { get; }
    /// <summary>
    /// Indices follow the order in CreateElements: 0 to 2 are the right vertical leg, horizontal
    /// leg and corner block, and 3 to 5 are the same on the left.
    /// </summary>
    Models.Elements.Element VerticalFlangeRight => Elements[0];
    Models.Elements.Element VerticalFlangeLeft => Elements[3];
    Models.Elements.Element HoizontalFlangeRight => Elements[1];
    Models.Elements.Element HoizontalFlangeLeft => Elements[4];
    Models.Elements.Element ConnectionRight => Elements[2];
    Models.Elements.Element ConnectionLeft => Elements[5];

    protected override ElementCollection CreateElements(ElementCollectionBuilder builder)
    {
        // The left elements repeat the right ones with 16 added to each node index, except the
        // left corner, whose nodes are listed 19, 18, 17, 16 instead of 16 to 19. The trailing
        // true is the flag that HSQSection passes as use4IntegrationPoints.
        return builder
                .WithElement(Nodes[2], Nodes[4], Nodes[5], Nodes[3], Nodes[6], Nodes[7], Nodes[8], Nodes[9], Material, true)
                .WithElement(Nodes[1], Nodes[10], Nodes[11], Nodes[2], Nodes[12], Nodes[13], Nodes[14], Nodes[15], Material, true)
                .WithElement(Nodes[0], Nodes[1], Nodes[2], Nodes[3], Material)
                .WithElement(Nodes[18], Nodes[20], Nodes[21], Nodes[19], Nodes[22], Nodes[23], Nodes[24], Nodes[25], Material, true)
                .WithElement(Nodes[17], Nodes[26], Nodes[27], Nodes[18], Nodes[28], Nodes[29], Nodes[30], Nodes[31], Material, true)
                .WithElement(Nodes[19], Nodes[18], Nodes[17], Nodes[16], Material)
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
        // For Height 100 and HoizontalFlangeThickness 10, node1y is 30, so the vertical leg's
        // inner nodes sit at y = 40 and 70; node1x splits the horizontal leg beyond the corner the
        // same way.
        double node1y = (Height - HoizontalFlangeThickness) / 3;
        double node1x = (Width - VerticalFlangeThickness) / 3;
        double d1 = Spacing / 2;

        // Node order is positional: 0 to 3 are the corner block, 4 and 5 the vertical tip, 6 to 9
        // the vertical third points, 10 and 11 the horizontal tip, and 12 to 15 the horizontal
        // third points. Inserting a node shifts every index used in CreateElements and
        // _constrainedNodes.
        var builder = NodeCollection.NewBuilder()

            .WithNode(new Coordinate(d1, 0))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness, 0))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness, HoizontalFlangeThickness))
            .WithNode(new Coordinate(d1, HoizontalFlangeThickness))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness, Height))
            .WithNode(new Coordinate(d1, Height))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness, HoizontalFlangeThickness + node1y))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness, HoizontalFlangeThickness + 2 * node1y))
            .WithNode(new Coordinate(d1, HoizontalFlangeThickness + 2 * node1y))
            .WithNode(new Coordinate(d1, HoizontalFlangeThickness + node1y))

            .WithNode(new Coordinate(d1 + Width, 0))
            .WithNode(new Coordinate(d1 + Width, HoizontalFlangeThickness))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness + node1x, 0))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness + 2 * node1x, 0))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness + 2 * node1x, HoizontalFlangeThickness))
            .WithNode(new Coordinate(d1 + VerticalFlangeThickness + node1x, HoizontalFlangeThickness));

        // Indices 16 to 31 repeat the same order with x negated.
        return builder
            .WithNode(new Coordinate(-d1, 0))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness), 0))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness), HoizontalFlangeThickness))
            .WithNode(new Coordinate(-d1, HoizontalFlangeThickness))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness), Height))
            .WithNode(new Coordinate(-d1, Height))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness), HoizontalFlangeThickness + node1y))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness), HoizontalFlangeThickness + 2 * node1y))
            .WithNode(new Coordinate(-d1, HoizontalFlangeThickness + 2 * node1y))
            .WithNode(new Coordinate(-d1, HoizontalFlangeThickness + node1y))

            .WithNode(new Coordinate(-(d1 + Width), 0))
            .WithNode(new Coordinate(-(d1 + Width), HoizontalFlangeThickness))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness + node1x), 0))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness + 2 * node1x), 0))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness + 2 * node1x), HoizontalFlangeThickness))
            .WithNode(new Coordinate(-(d1 + VerticalFlangeThickness + node1x), HoizontalFlangeThickness))

            .Build();
    }

    protected override IEnumerable<StressPoint> CreateStressPoints()
    {
        // w places height Height / 2 on a -1 to 1 scale across the vertical leg's span from
        // HoizontalFlangeThickness to Height, and h places x = d1 + Width / 2 across the
        // horizontal leg's span. For Height 100 and thickness 10, w = 2 / 90 × 40 − 1 ≈ −0.11.
        double w = 2 / (Height - HoizontalFlangeThickness) * (Height / 2 - HoizontalFlangeThickness) - 1;
        double h = 2 / (Width - VerticalFlangeThickness) * (Width / 2 - VerticalFlangeThickness) - 1;

        // The corner entries pass the thinner leg thickness as an extra argument. ConnectionLeft
        // uses (-1, 1) where ConnectionRight uses (-1, -1), in step with the left corner's
        // reversed node list, so change them together.
        return new List<StressPoint> {
            CreateStressPoint(VerticalFlangeRight,1,1),
            CreateStressPoint(VerticalFlangeRight,w,1),
            CreateStressPoint(VerticalFlangeRight,-1,1),
            CreateStressPoint(ConnectionRight,-1,-1,Math.Min(VerticalFlangeThickness,HoizontalFlangeThickness)),
            CreateStressPoint(VerticalFlangeLeft,1,1),
            CreateStressPoint(VerticalFlangeLeft,w,1),
            CreateStressPoint(VerticalFlangeLeft,-1,1),
            CreateStressPoint(ConnectionLeft,-1,1,Math.Min(VerticalFlangeThickness,HoizontalFlangeThickness)),
            CreateStressPoint(HoizontalFlangeRight,-1,-1),
            CreateStressPoint(HoizontalFlangeRight,h,-1),
            CreateStressPoint(HoizontalFlangeRight,1,-1),
            CreateStressPoint(VerticalFlangeRight,1,-1),
            CreateStressPoint(HoizontalFlangeRight,1,1),
            CreateStressPoint(HoizontalFlangeLeft,-1,-1),
            CreateStressPoint(HoizontalFlangeLeft,h,-1),
            CreateStressPoint(HoizontalFlangeLeft,1,-1),
            CreateStressPoint(VerticalFlangeLeft,1,-1),
            CreateStressPoint(HoizontalFlangeLeft,1,1)
        }.AsReadOnly();
    }
}
