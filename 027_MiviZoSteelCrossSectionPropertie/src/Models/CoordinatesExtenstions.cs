/*
 * Shifts every coordinate of a sequence in place through Coordinate.WithRespectTo and returns the
 * same sequence object, not a copy.
 */
namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

internal static class CoordinatesExtenstions
{
    internal static IEnumerable<Coordinate> WithRespectTo(this IEnumerable<Coordinate> coordinates, Coordinate center)
    {
        foreach (var coordinate in coordinates)
            coordinate.WithRespectTo(center);

        return coordinates;
    }
}
