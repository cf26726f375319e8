/*
 * Numbers each added coordinate as a node whose id is its insertion index. Build then wraps the
 * nodes in a NodeCollection and clears the list.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;

internal class NodeCollectionBuilder
{
    private readonly List<Node> _nodes = new();

    internal NodeCollectionBuilder() { }

    internal NodeCollectionBuilder WithNode(Coordinate coordinate)
    {
        var node = new Node(_nodes.Count, coordinate);
        _nodes.Add(node);
        return this;
    }

    internal NodeCollection Build()
    {
        var node = new NodeCollection(_nodes);
        _nodes.Clear();
        return node;
    }
}
