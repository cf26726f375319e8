/*
 * Holds nodes in a fixed list, built directly or through NodeCollectionBuilder, and offers a
 * count, indexed access, enumeration and a per-node vector listing.
 */
using System.Collections;
using MathNet.Numerics.LinearAlgebra;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

internal class NodeCollection : IEnumerable<Node>
{
    internal static NodeCollectionBuilder NewBuilder()
    {
        return new NodeCollectionBuilder();
    }

    internal NodeCollection(IEnumerable<Node> nodes)
    {
        // ToList copies the sequence, so later changes to the source do not reach this collection.
        _nodes = nodes.ToList() ?? throw new ArgumentNullException(nameof(nodes));
    }

    private readonly List<Node> _nodes;

    internal int Count
    {
        get => _nodes.Count;
    }

    internal Node this[int index]
    {
        get => _nodes[index];
    }

    public IEnumerator<Node> GetEnumerator()
    {
        return _nodes.GetEnumerator();
    }

    /// <summary>
    /// Returns one [Y, Z] vector per node in list order, wrapped read-only.
    /// </summary>
    internal IEnumerable<Vector<double>> GetXVectors()
    {
        var result = new List<Vector<double>>();

        foreach (var node in this)
            result.Add(node.GetXVector());

        return result.AsReadOnly();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
