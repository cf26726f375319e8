/*
 * A point given by x and y values that only the constructor sets.
 */
namespace BelveZa.Timber.Library.Models
{
    public class Coordinate
    {
        public Coordinate(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double x { get; private set; }
        public double y { get; private set; }
    }
}
