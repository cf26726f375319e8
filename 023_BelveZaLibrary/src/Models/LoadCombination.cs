namespace BelveZa.Library.Models;
/// <summary>
/// Represents a load combination consisting of a name
/// </summary>
public class LoadCombination
{
    /// <summary>
    /// Gets or sets the name of the load combination
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string? ToString()
    {
        // This returns null while Name is unset, so callers that print the combination must allow
        // for that.
        return Name;
    }
}
