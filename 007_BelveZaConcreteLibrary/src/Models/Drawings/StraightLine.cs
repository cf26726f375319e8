/*
 * A straight segment that measures perpendicular distances from points to the infinite line
 * through its two endpoints, either for one point or for a list, with results in input order.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section8_3_MandrelDiameters;

namespace BelveZa.Concrete.Library.Models.Drawings
{
    public class StraightLine : Line
    {
        public StraightLine(Coordinate start, Coordinate end) : base(start, end)
        {
        }

        internal List<double> GetShortestDistanceFromCoordinateToLine(List<Coordinate> coordinates)
        {
            var output = new List<double>();

            foreach (var coordinate in coordinates)
            {
                output.Add(GetShortestDistanceFromCoordinateToLine(coordinate));
            }

            return output;
        }

        internal double GetShortestDistanceFromCoordinateToLine(Coordinate coordinate)
        {
            var y1 = Start.y;
            var z1 = Start.z;

            var y2 = End.y;
            var z2 = End.z;

            var y0 = coordinate.y;
            var z0 = coordinate.z;

            // Cross-product magnitude over segment length: for (0,0)–(4,0) and point (1,3), top is
            // 12 and bottom 4, giving 3; point (10,3) also gives 3, because the line is extended
            // past its ends. Coincident endpoints make bottom 0, and the result becomes NaN or
            // infinity.
            var top = Math.Abs((y2 - y1) * (z1 - z0) - (y1 - y0) * (z2 - z1));
            var bottom = Math.Sqrt((y2 - y1) * (y2 - y1) + (z2 - z1) * (z2 - z1));

            return top / bottom;
        }
    }
}
