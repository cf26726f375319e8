using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;

internal class SupportCollection : 
    PropertyChangedCollection<Support>
{
    public SupportCollection()
    {
    }

    public SupportCollection(IEnumerable<Support> supports) 
        : base(supports)
    {
    }

    /// <summary>
    /// Throws on an empty collection instead of returning a default.
    /// </summary>
    internal double GetMaxLocation()
    {
        if (!this.Any()) throw new Exception("The list does not contain any supports");
        return this.Max(item => item.Location);
    }

    internal double GetMinLocation()
    {
        if (!this.Any()) throw new Exception("The list does not contain any supports");
        return this.Min(item => item.Location);
    }

    public bool IsActive(Support support)
    {
        if (!support.IsActive()) return false;
        if (!Contains(support)) return false;
        // Only the first active support at a given Location counts, compared by exact double equality. A
        // later active support at the same spot is inactive behind an earlier active one.
        if (!ReferenceEquals(this.First(item => item.Location == support.Location && item.IsActive()), support))
            return false;
        else return true;
    }

    internal IEnumerable<Support> GetAllActiveSupports()
    {
        // Lazy, so it is re-evaluated against the current contents on each enumeration. Each check
        // scans the list.
        return this.Where(item => IsActive(item));
    }
}
