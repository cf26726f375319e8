/*
 * Holds a cross-section's elements in a list copied from the input and exposes count, indexed
 * access and enumeration. It also runs Calculate on every element so their coordinate matrices are
 * ready before any geometry is read.
 */
using System.Collections;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

internal class ElementCollection : IEnumerable<Element>
{
    private readonly List<Element> _elements;

    #region Constructors

    internal static ElementCollectionBuilder NewBuilder(NodeCollection nodes)
    {
        return new ElementCollectionBuilder(nodes);
    }

    internal ElementCollection(IEnumerable<Element> elements)
    {
        // The sequence is copied once; a null argument throws.
        _elements = elements?.ToList() ?? throw new ArgumentNullException(nameof(elements));
    }

    #endregion

    #region Essential Properties

    internal int Count => _elements.Count;
    /// <summary>
    /// Follows List indexing rules, so an out-of-range index throws.
    /// </summary>
    internal Element this[int index] => _elements[index];

    #endregion

    #region IEnumerable Members

    public IEnumerator<Element> GetEnumerator()
    {
        return _elements.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region Individual Element Helpers

    /// <summary>
    /// Calls Calculate on every element in list order; this must come before any element
    /// computation that reads Xe.
    /// </summary>
    internal void CalculateAll()
    {
        _elements.ForEach(item => { item.Calculate(); });
    }

    #endregion
}
