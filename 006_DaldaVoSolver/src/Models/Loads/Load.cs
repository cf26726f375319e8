/*
 * Base for loads, each able to list its x positions and make a scaled copy; the extension below
 * concatenates the positions of many loads, keeping duplicates.
 */
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.Loads;
public abstract class Load
{
    internal abstract IReadOnlyList<double> GetXCoordinates();

    internal abstract Load GetCopyMultiplyedByFactor(double factor);
}


internal static class IReadOnlyListExtensions
{
    internal static IEnumerable<double> GetXCoordinates(
            this IEnumerable<Load> loads)
    {
        List<double> result = new List<double>();
        foreach (var item in loads)
        {
            result.AddRange(item.GetXCoordinates());
        }

        return result.AsReadOnly();
    }
}
