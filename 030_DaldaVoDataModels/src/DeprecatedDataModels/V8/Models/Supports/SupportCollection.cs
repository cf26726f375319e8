namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Supports;

/// <summary>
/// Class used to describe a collection of Supports for buckling analysis
/// </summary>
/// <remarks>
/// Extends PropertyChangedCollection as a collection with a PropertyChanged event subscription and two functions to find the highest and lowest locations
/// </remarks>
internal class SupportCollection : PropertyChangedCollection<Support>
{
    public SupportCollection()
    {

    }
    /// <summary>
    /// The base constructor rejects null and duplicate supports before any are added.
    /// </summary>
    public SupportCollection(IEnumerable<Support> supports) : base(supports)
    {

    }
    /// <summary>
    /// Method to find the highest location of the supports in the collection
    /// </summary>
    /// <returns>
    /// The maximum location
    /// </returns>
    internal double GetMaxLocation()
    {
        // Collection must contain at least one support
        if (!this.Any()) throw new Exception("The list does not contain any supports");

        // Get maximum Location
        return this.Max(item => item.Location);
    }

    /// <summary>
    /// Method to find the lowest location of the supports in the collection
    /// </summary>
    /// <returns>
    /// The minimum location
    /// </returns>
    internal double GetMinLocation()
    {
        // An empty collection throws here rather than returning a default location.
        if (!this.Any()) throw new Exception("The list does not contain any supports");

        return this.Min(item => item.Location);
    }

    /// <summary>
    /// Method to determine if support is active
    /// </summary>
    /// <returns>
    /// Boolean based on active condition
    /// </returns>
    public bool IsActive(Support support)
    {
        // Check if support is active
        if (!support.IsActive()) return false;

        // Check if the collection contains support
        if (!this.Contains(support)) return false;

        // Check if support instance is first active support instance at specific location
        if (this.First(item => item.Location == support.Location && item.IsActive()) != support) return false;

        // Reached only by the first active support at that exact Location; later supports at an equal
        // Location are treated as inactive even with non-free conditions.
        return true;
    }

    internal IEnumerable<Support> GetAllActiveSupports()
    {
        // The result is lazy and is re-evaluated on every enumeration, so it reflects the
        // collection as it is at that time.
        return this.Where(item => IsActive(item));
    }
}
