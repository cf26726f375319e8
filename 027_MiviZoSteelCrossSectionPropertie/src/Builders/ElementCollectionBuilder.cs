/*
 * Collects triangular, quadrilateral and eight-node elements over an existing node collection and
 * hands them over as an ElementCollection. Each WithElement call numbers the new element by the
 * current list count and rejects it if any of its nodes is not found in the node collection. Each
 * call returns the builder, so calls can be chained. Build wraps the list and then clears it.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;

internal class ElementCollectionBuilder
{
    private NodeCollection _nodes;
    private readonly List<Element> _elements = new();

    internal ElementCollectionBuilder(NodeCollection nodes)
    {
        if (nodes is null) throw new ArgumentNullException(nameof(nodes));
        _nodes = nodes;
    }

    internal ElementCollectionBuilder WithElement(
        Node node1,
        Node node2,
        Node node3,
        Material material)
    {
        // The id is the count before adding, so the first element gets 0 and the second 1. A
        // rejected element is never added, so the next element reuses its id.
        var triangularElement = new ThreeNodeElement(_elements.Count, node1, node2, node3, material);

        if (triangularElement.Nodes.Any(item => !_nodes.Contains(item)))
            throw new Exception("Invalid node");

        _elements.Add(triangularElement);

        return this;
    }

    internal ElementCollectionBuilder WithElement(
        Node node1,
        Node node2,
        Node node3,
        Node node4,
        Material material)
    {
        var quadrilateralElement = new FourNodeElement(_elements.Count, node1, node2, node3, node4, material);

        if (quadrilateralElement.Nodes.Any(item => !_nodes.Contains(item)))
            throw new Exception("Invalid node");

        _elements.Add(quadrilateralElement);

        return this;
    }

    internal ElementCollectionBuilder WithElement(
        Node node1,
        Node node2,
        Node node3,
        Node node4,
        Node node5,
        Node node6,
        Node nodee7,
        Node node8,
        Material material,
        bool use4IntegrationPoints = true)
    {
        EightNodeElement eightNodeElement;
        // The flag only chooses the concrete eight-node type. Both branches pass the same id,
        // nodes and material.
        if (use4IntegrationPoints)
        {
            eightNodeElement = new EightNodeFourNipElement(
                _elements.Count,
                node1,
                node2,
                node3,
                node4,
                node5,
                node6,
                nodee7,
                node8,
                material);
        }
        else
        {
            eightNodeElement = new EightNodeThreeNipElement(
                _elements.Count,
                node1,
                node2,
                node3,
                node4,
                node5,
                node6,
                nodee7,
                node8,
                material);

        }

        if (eightNodeElement.Nodes.Any(item => !_nodes.Contains(item)))
            throw new Exception("Invalid node");

        _elements.Add(eightNodeElement);

        return this;
    }

    internal ElementCollection Build()
    {
        var element = new ElementCollection(_elements);
        // After Build, a further WithElement call numbers from 0 again.
        _elements.Clear();
        return element;
    }
}
