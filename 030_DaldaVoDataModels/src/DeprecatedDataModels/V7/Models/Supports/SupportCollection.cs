using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Supports;

/// <summary>
///     Collection of supports
/// </summary>
internal class SupportCollection : PropertyChangedCollection<Support>
{
    public SupportCollection()
    {
    }

    public SupportCollection(IEnumerable<Support> supports) : base(supports)
    {
    }

    /// <summary>
    ///     Gets the largest support location that appears in the collection.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    internal double GetMaxLocation()
    {
        // Max and Min are only defined for a non-empty sequence, so an empty collection throws
        // with a clearer message.
        if (!this.Any())
            throw new Exception("The list does not contain any supports");

        return this.Max(item => item.Location);
    }

    /// <summary>
    ///     Gets the smallest support location that appears in the collection.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    internal double GetMinLocation()
    {
        if (!this.Any())
            throw new Exception("The list does not contain any supports");

        return this.Min(item => item.Location);
    }

    /// <summary>
    ///     Check whether the given support is active in the collection. If two active supports appear at the same location, only
    ///     the first one is active.
    /// </summary>
    /// <param name="support"></param>
    /// <returns></returns>
    public bool IsActive(Support support)
    {
        // Order of checks: an inactive or foreign support is rejected before the location lookup,
        // which could otherwise find no match.
        if (!support.IsActive())
            return false;
        if (!Contains(support))
            return false;
        // Locations are compared exactly; for active supports at 2.0 and 2.0 only the earlier one in list
        // order is active, while 2.0 and 2.0000001 are both active.
        if (!ReferenceEquals(this.First(item => item.Location == support.Location && item.IsActive()), support))
            return false;
        return true;
    }

    /// <summary>
    ///     Gets all supports that are active in the collection. If two active supports appear at the same location, only
    ///     the first one is active.
    /// </summary>
    /// <returns></returns>
    internal IEnumerable<Support> GetAllActiveSupports()
    {
        // The active set is computed lazily, so it reflects the collection at enumeration time.
        return this.Where(item => IsActive(item));
    }
}
