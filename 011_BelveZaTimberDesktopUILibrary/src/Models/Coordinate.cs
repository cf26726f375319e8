/*
 * Holds a mutable point in the y–z plane, and Move shifts it in place, so every line holding the
 * same instance sees the shift.
 */
namespace BelveZa.Timber.DesktopUI.Library.Models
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

        internal void Move(double ey, double ez)
        {
            y += ey;
            z += ez;
        }
    }
}
