/*
 * Builds a finite-element model of two channels set back to back, mirrored about x = 0, with their
 * webs Spacing apart and their flanges pointing outward. The constructor validates and stores the
 * dimensions, and the overrides then supply the material, nodes, elements and stress points.
 * CreateElements needs Nodes and Material to be populated first. Each channel has five elements:
 * an eight-node web, two four-node corner blocks at the web ends and two eight-node flanges, which
 * share node objects where they meet.
 */
using System.Collections.Generic;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

internal class DoubleWeldedChannel : Section
{
    /// <summary>
    /// Index 24 is (-d1, 0), the left channel's first node, because the right channel adds exactly
    /// 24 nodes before it.
    /// </summary>
    protected override List<int> _constrainedNodes { get; } = new List<int>() { 0, 24 };
    public DoubleWeldedChannel(double height, double width, double webThickness, double flangeThickness, double spacing)
    {
        // Each check rejects NaN, zero, negatives and values at or above double.MaxValue,
        // including positive infinity.
        if (double.IsNaN(height) || height <= 0 || height >= double.MaxValue)
            throw new System.ArgumentException($"{height} is not a valid input", nameof(height));

        Height = height;

        if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
            throw new System.ArgumentException($"{width} is not a valid input", nameof(width));

        Width = width;

        // The checks run in the order height, width, flange, web, so when both thicknesses are
        // invalid the flange error is thrown.
        if (double.IsNaN(flangeThickness) || flangeThickness <= 0 || flangeThickness >= double.MaxValue)
            throw new System.ArgumentException($"{flangeThickness} is not a valid input", nameof(flangeThickness));

        FlangeThickness = flangeThickness;

        if (double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= double.MaxValue)
            throw new System.ArgumentException($"{webThickness} is not a valid input", nameof(webThickness));

        WebThickness = webThickness;

        // Only Spacing accepts zero, which puts both webs' inner faces on x = 0.
        if (double.IsNaN(spacing) || spacing < 0 || spacing >= double.MaxValue)
            throw new System.ArgumentException($"{spacing} is not a valid input", nameof(spacing));

        Spacing = spacing;
    }

    internal double Height { get; }
    internal double Width { get; }
    internal double FlangeThickness { get; }
    internal double WebThickness { get; }
    internal double Spacing { get; }

    /// <summary>
    /// By coordinates, Elements[0] is the web between the flanges, 1 and 2 are the corner blocks at
    /// y = 0 and at Height, 3 is the flange spanning y from 0 to FlangeThickness, and 4 is the one
    /// from Height - FlangeThickness to Height.
    /// </summary>
    Models.Elements.Element WebRight => Elements[0];
    Models.Elements.Element TopFlangeRight => Elements[3];
    Models.Elements.Element BottomFlangeRight => Elements[4];
    Models.Elements.Element BottomConnectorRight => Elements[1];
    Models.Elements.Element TopConnectorRight => Elements[2];

    protected override ElementCollection CreateElements(ElementCollectionBuilder builder)
    {
        // The left five elements repeat the right five with 24 added to every node index and keep
        // the same order within each list. Node 2 is shared by the web, the bottom corner block
        // and one flange, which is how the pieces connect.
        return builder
                .WithElement(Nodes[2], Nodes[5], Nodes[4], Nodes[3], Nodes[20], Nodes[21], Nodes[22], Nodes[23], Material, true)
                .WithElement(Nodes[0], Nodes[1], Nodes[2], Nodes[3], Material)
                .WithElement(Nodes[4], Nodes[5], Nodes[6], Nodes[7], Material)
                .WithElement(Nodes[1], Nodes[8], Nodes[9], Nodes[2], Nodes[10], Nodes[11], Nodes[12], Nodes[13], Material, true)
                .WithElement(Nodes[5], Nodes[14], Nodes[15], Nodes[6], Nodes[16], Nodes[17], Nodes[18], Nodes[19], Material, true)

                .WithElement(Nodes[26], Nodes[29], Nodes[28], Nodes[27], Nodes[44], Nodes[45], Nodes[46], Nodes[47], Material, true)
                .WithElement(Nodes[24], Nodes[25], Nodes[26], Nodes[27], Material)
                .WithElement(Nodes[28], Nodes[29], Nodes[30], Nodes[31], Material)
                .WithElement(Nodes[25], Nodes[32], Nodes[33], Nodes[26], Nodes[34], Nodes[35], Nodes[36], Nodes[37], Material, true)
                .WithElement(Nodes[29], Nodes[38], Nodes[39], Nodes[30], Nodes[40], Nodes[41], Nodes[42], Nodes[43], Material, true)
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
        // node1y splits the web's clear height between the flanges into thirds, and node1x does
        // the same for the flange outstand beyond the web. For Height 200 and FlangeThickness 10,
        // node1y is 60, giving web nodes at y = 70 and 130.
        double node1y = (Height - 2 * FlangeThickness) / 3;
        double node1x = (Width - WebThickness) / 3;
        // d1 moves each channel half the gap off the axis.
        double d1 = Spacing / 2;

        // Node order is positional: 0 to 3 and 4 to 7 are the bottom and top corner blocks, 8 to
        // 13 the bottom flange tip and third points, 14 to 19 the same for the top flange, and 20
        // to 23 the web's third points. CreateElements and _constrainedNodes rely on these
        // indices.
        var builder = NodeCollection.NewBuilder()
            .WithNode(new Coordinate(d1, 0))
            .WithNode(new Coordinate(d1 + WebThickness, 0))
            .WithNode(new Coordinate(d1 + WebThickness, FlangeThickness))
            .WithNode(new Coordinate(d1, FlangeThickness))
            .WithNode(new Coordinate(d1, Height - FlangeThickness))
            .WithNode(new Coordinate(d1 + WebThickness, Height - FlangeThickness))
            .WithNode(new Coordinate(d1 + WebThickness, Height))
            .WithNode(new Coordinate(d1, Height))

            .WithNode(new Coordinate(d1 + Width, 0))
            .WithNode(new Coordinate(d1 + Width, FlangeThickness))
            .WithNode(new Coordinate(d1 + WebThickness + node1x, 0))
            .WithNode(new Coordinate(d1 + WebThickness + 2 * node1x, 0))
            .WithNode(new Coordinate(d1 + WebThickness + 2 * node1x, FlangeThickness))
            .WithNode(new Coordinate(d1 + WebThickness + node1x, FlangeThickness))

            .WithNode(new Coordinate(d1 + Width, Height - FlangeThickness))
            .WithNode(new Coordinate(d1 + Width, Height))
            .WithNode(new Coordinate(d1 + WebThickness + node1x, Height - FlangeThickness))
            .WithNode(new Coordinate(d1 + WebThickness + 2 * node1x, Height - FlangeThickness))
            .WithNode(new Coordinate(d1 + WebThickness + 2 * node1x, Height))
            .WithNode(new Coordinate(d1 + WebThickness + node1x, Height))

            .WithNode(new Coordinate(d1 + WebThickness, FlangeThickness + node1y))
            .WithNode(new Coordinate(d1 + WebThickness, FlangeThickness + 2 * node1y))
            .WithNode(new Coordinate(d1, FlangeThickness + 2 * node1y))
            .WithNode(new Coordinate(d1, FlangeThickness + node1y));

        // Indices 24 to 47 repeat the same order with x negated.
        return builder
                .WithNode(new Coordinate(-d1, 0))
                .WithNode(new Coordinate(-(d1 + WebThickness), 0))
                .WithNode(new Coordinate(-(d1 + WebThickness), FlangeThickness))
                .WithNode(new Coordinate(-d1, FlangeThickness))
                .WithNode(new Coordinate(-d1, Height - FlangeThickness))
                .WithNode(new Coordinate(-(d1 + WebThickness), Height - FlangeThickness))
                .WithNode(new Coordinate(-(d1 + WebThickness), Height))
                .WithNode(new Coordinate(-d1, Height))

                .WithNode(new Coordinate(-(d1 + Width), 0))
                .WithNode(new Coordinate(-(d1 + Width), FlangeThickness))
                .WithNode(new Coordinate(-(d1 + WebThickness + node1x), 0))
                .WithNode(new Coordinate(-(d1 + WebThickness + 2 * node1x), 0))
                .WithNode(new Coordinate(-(d1 + WebThickness + 2 * node1x), FlangeThickness))
                .WithNode(new Coordinate(-(d1 + WebThickness + node1x), FlangeThickness))

                .WithNode(new Coordinate(-(d1 + Width), Height - FlangeThickness))
                .WithNode(new Coordinate(-(d1 + Width), Height))
                .WithNode(new Coordinate(-(d1 + WebThickness + node1x), Height - FlangeThickness))
                .WithNode(new Coordinate(-(d1 + WebThickness + 2 * node1x), Height - FlangeThickness))
                .WithNode(new Coordinate(-(d1 + WebThickness + 2 * node1x), Height))
                .WithNode(new Coordinate(-(d1 + WebThickness + node1x), Height))

                .WithNode(new Coordinate(-(d1 + WebThickness), FlangeThickness + node1y))
                .WithNode(new Coordinate(-(d1 + WebThickness), FlangeThickness + 2 * node1y))
                .WithNode(new Coordinate(-d1, FlangeThickness + 2 * node1y))
                .WithNode(new Coordinate(-d1, FlangeThickness + node1y))

                .Build();
    }

    protected override IEnumerable<StressPoint> CreateStressPoints()
    {
        double w = 2 / (Height - 2 * FlangeThickness) * (Height / 2 - FlangeThickness) - 1;
        double h = 2 / (Width - WebThickness) * (Width / 2 - WebThickness) - 1;
        // The list is empty, and AsReadOnly returns a read-only view of it.
        List<StressPoint> stressPoints = [];
        return stressPoints.AsReadOnly();
    }
}
