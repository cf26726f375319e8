/*
 * A point in the y–z plane whose coordinates are set once; DistanceBetweenCoordinates applies
 * Pythagoras, so (0,0) to (3,4) gives 5.
 */
namespace BelveZa.Concrete.Library.Models.Drawings
{
    public class Coordinate
    {
        public Coordinate(double y, double z)
        {
            this.y = y;
            this.z = z;
        }

        public double y { get; private set; }
        public double z { get; private set; }

        public double DistanceBetweenCoordinates(Coordinate coordinate)
        {
            var dy = y - coordinate.y;
            var dz = z - coordinate.z;

            return Math.Sqrt(dy * dy + dz * dz);
        }

    }
}
