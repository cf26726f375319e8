using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Tests;

/// <summary>
/// A straight beam along X, bending about the strong axis only, split into equal elements, built
/// through the model builders.
/// </summary>
internal sealed class BeamModel
{
    /// <summary>
    /// EI = 210e9 · 8.0e-6 = 1.68e6. The tests use it in their textbook formulas.
    /// </summary>
    internal const double E = 210e9;
    internal const double I = 8.0e-6;

    internal BeamModel(double length, int elementCount, Func<IMelsaBexModelBuilderStep1, List<Node>, IEnumerable<NodalSupport>> supports, bool withElongation = false, bool alongY = false, bool hingeAtMidSpan = false)
    {
        var builder = FEAModelBuilder.NewBuilder();
        // There are elementCount + 1 evenly spaced nodes. For example, 6 m with 2 elements gives
        // nodes at 0, 3 and 6.
        Nodes = Enumerable.Range(0, elementCount + 1).Select(i => alongY ? new Node(0, length * i / elementCount, 0) : new Node(length * i / elementCount, 0, 0)).ToList();
        var material = new Material(E, 81e9);
        var crossSection = new CrossSection(5e-3, I, 1e-6, 1e-7, 0, 0, 0, 0, 4e-3, 4e-3);
        Elements = Nodes.Zip(Nodes.Skip(1), (start, end) =>
        {
            var element = builder.NewElementBuilder()
                .WithStartNode(start).WithEndNode(end).WithMaterial(material).WithCrossSection(crossSection)
                .IgnoreWeakAxisBending().IgnoreTorsion().IgnoreShearDeformation();
            // The release sits at the end of the element that ends at node elementCount / 2. With
            // 2 elements that is element 0, at mid-span.
            if (hingeAtMidSpan && end == Nodes[elementCount / 2]) element = element.WithReleasesAtEnd(yRotation: true);
            // Elongation is ignored unless asked for. The second-order tests, which load the beam
            // along X, ask for it.
            return (withElongation ? element : element.IgnoreElongation()).Build();
        }).ToList();
        // Supports are built on the same Node instances that are passed to the model below.
        Supports = supports(builder, Nodes).ToList();
        Model = builder.WithNodes(Nodes).WithElements(Elements).WithNodalSupports(Supports).Buid();
    }

    internal List<Node> Nodes { get; }
    internal List<Element> Elements { get; }
    internal List<NodalSupport> Supports { get; }
    internal FEAModel Model { get; }

    /// <summary>
    /// Vertical supports at the first and last node.
    /// </summary>
    internal static IEnumerable<NodalSupport> SimplySupported(IMelsaBexModelBuilderStep1 builder, List<Node> nodes) => new[]
    {
        builder.NewNodalSupportBuilder().WithNode(nodes.First()).WithZDisplacementRestrained().Build(),
        builder.NewNodalSupportBuilder().WithNode(nodes.Last()).WithZDisplacementRestrained().Build(),
    };

    /// <summary>
    /// As <see cref="SimplySupported"/>, with the first node also held along X.
    /// </summary>
    internal static IEnumerable<NodalSupport> PinnedAndRoller(IMelsaBexModelBuilderStep1 builder, List<Node> nodes) => new[]
    {
        builder.NewNodalSupportBuilder().WithNode(nodes.First()).WithXDisplacementRestrained().WithZDisplacementRestrained().Build(),
        builder.NewNodalSupportBuilder().WithNode(nodes.Last()).WithZDisplacementRestrained().Build(),
    };
}
