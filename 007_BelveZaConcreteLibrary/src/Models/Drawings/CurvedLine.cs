/*
 * An arc segment between two coordinates with a radius, always marked clockwise because the
 * constructor sets IsClockWise to true.
 */
namespace BelveZa.Concrete.Library.Models.Drawings
{
    public class CurvedLine : Line
    {
        public bool IsClockWise { get; } = true;

        public CurvedLine(double radius, Coordinate start,Coordinate end):base(start,end)
        {
            IsClockWise = true;
            Radius = radius;
        }

        public double Radius { get; }

    }
}
