/*
 * Base for outline pieces between Start and End, giving each piece's y and z extent and converting
 * between y and z along it for placing hatch lines.
 */
namespace BelveZa.Timber.DesktopUI.Library.Models
{
    public abstract class Line
    {
        public abstract double MaxZ();
        public abstract double MinZ();
        public abstract double MaxY();
        public abstract double MinY();
        internal abstract double GetZ(double y);
        internal abstract double GetY(double z);

        public Line(Coordinate start, Coordinate end)
        {
            Start = start;
            End = end;
        }
        public Coordinate Start { get; }
        public Coordinate End { get; }
    }
}
