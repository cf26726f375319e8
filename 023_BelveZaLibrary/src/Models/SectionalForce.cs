using System.Collections.Generic;

namespace BelveZa.Library.Models;

/// <summary>
/// Represents a sectional force at a specific location in metres
/// </summary>
/// <param name="location">The location metres</param>
/// <param name="value">The value of the sectional force [N]</param>
public class SectionalForce(double location, double value)
{
    /// <summary>
    /// Gets the location of the sectional force in meter
    /// </summary>
    public double Location { get; } = location;

    /// <summary>
    /// Gets the value of the sectional force [N]/[Nm]/[Nm^2]
    /// </summary>
    public double Value { get; } = value;

    /// <summary>
    /// Creates a list of <see cref="SectionalForce"/> from a collection of tuples, where each tuple contains a location (in meters) and a sectional force value (in Newtons)
    /// </summary>
    public static List<SectionalForce> Create(IEnumerable<(double Location, double Value)> sectionalForces)
    {
        // The input order is kept, with no sorting, no merging of equal locations and no unit
        // conversion. An empty sequence gives an empty list, and a null sequence throws when
        // enumerated.
        List<SectionalForce> results = [];

        foreach (var i in sectionalForces)
        {
            results.Add(new SectionalForce(i.Location, i.Value));
        }

        return results;
    }

}
