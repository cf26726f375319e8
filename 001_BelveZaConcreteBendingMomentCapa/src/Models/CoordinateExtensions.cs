/*
 * Gives the extremes of a coordinate set, returning 0.0 instead of throwing when the set is null
 * or empty.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models
{
    internal static class CoordinateExtensions
    {
        internal static double MaxY(this IEnumerable<Coordinate> coordinates)
        {
            
            if (coordinates != null && coordinates.Any())
            {
                return coordinates.Max(item => item.Y);
            }
            // A returned 0.0 cannot be told apart from a real extreme of zero, so callers that
            // need to know must check for emptiness themselves.
            return 0.0;
        }
        internal static double MinY(this IEnumerable<Coordinate> coordinates)
        {

            if (coordinates != null && coordinates.Any())
            {
                return coordinates.Min(item => item.Y);
            }
            return 0.0;
        }
        internal static double MaxX(this IEnumerable<Coordinate> coordinates)
        {
           
            if (coordinates != null && coordinates.Any())
            {
                return coordinates.Max(item => item.X);
            }
            return 0.0;
        }
        internal static double MinX(this IEnumerable<Coordinate> coordinates)
        {

            if (coordinates != null && coordinates.Any())
            {
                return coordinates.Min(item => item.X);
            }
            return 0.0;
        }
    }
}
