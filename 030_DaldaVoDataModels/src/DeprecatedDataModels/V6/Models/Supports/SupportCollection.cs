namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Supports;

internal class SupportCollection : PropertyChangedCollection<Support>
{
    public SupportCollection() { }
    public SupportCollection(IEnumerable<Support> supports)
        : base(supports) { }

    /// <summary>
    /// Throws on an empty collection instead of returning a default.
    /// </summary>
    internal double GetMaxLocation()
    {
        if (!this.Any())
            throw new Exception("The list does not contain any supports");

        return this.Max(item => item.Location);
    }

    internal double GetMinLocation()
    {
        if (!this.Any())
            throw new Exception("The list does not contain any supports");

        return this.Min(item => item.Location);
    }

    public bool IsActive(Support support)
    {
        if (!support.IsActive()) return false;

        if (!this.Contains(support)) return false;

        // Among supports at exactly the same Location, only the first active one in list order counts. With
        // two active supports at 3.0, the second is inactive.
        if (this.First(item => item.Location == support.Location && item.IsActive()) != support) return false;

        return true;
    }

    /// <summary>
    /// Gets the active supports.
    /// </summary>
    internal IEnumerable<Support> GetAllActiveSupports()
    {
        // The result is lazy and is re-evaluated on every enumeration, so it reflects the
        // collection's state at that moment.
        return this.Where(item => IsActive(item));
    }
}
