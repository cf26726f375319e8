namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Supports;

internal class SupportCollection : PropertyChangedCollection<Support>
{
    public SupportCollection()
        : base()
    {

    }
    public SupportCollection(IEnumerable<Support> supports) : base(supports)
    {
    }

    /// <summary>
    /// Gets the maximum suppor location on the column among all supports
    /// </summary>
    /// <returns></returns>
    /// <exception cref="Exception">The list does not contain any supports</exception>
    internal double GetMaxLocation()
    {
        // Max on an empty sequence would throw anyway; this check gives a clearer message.
        if (!this.Any())
            throw new Exception("The list does not contain any supports");

        return this.Max(item => item.Location);
    }

    /// <summary>
    /// Gets the minimum suppor location on the column among all supports
    /// </summary>
    /// <returns></returns>
    /// <exception cref="Exception">The list does not contain any supports</exception>
    internal double GetMinLocation()
    {
        // Same empty check as GetMaxLocation.
        if (!this.Any())
            throw new Exception("The list does not contain any supports");

        return this.Min(item => item.Location);
    }

    /// <summary>
    /// Determines if the support is active
    /// </summary>
    /// <param name="support"></param>
    /// <returns></returns>
    internal bool IsActive(Support support)
    {
        // When several supports share an exact Location, only the first active one in collection
        // order counts. Example: A then B, both at 2.0 with conditions; A is active and B is not.
        if (!support.IsActive())
            return false;
        if (!this.Contains(support))
            return false;
        if (this.First(item => item.Location == support.Location && item.IsActive()) != support)
            return false;

        return true;
    }

    /// <summary>
    /// Gets all active supports in the collection
    /// </summary>
    /// <returns></returns>
    internal IEnumerable<Support> GetAllActiveSupports()
    {
        // This is lazy. It is evaluated on each enumeration against the current contents, with a
        // linear search for every item.
        return this.Where(item => IsActive(item));
    }
}
