namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

/// <summary>
/// A segment between two shared coordinate objects.
/// </summary>
internal class StraightLine
{
    internal StraightLine(Coordinate start, Coordinate end)
    {
        Start = start;
        End = end;
    }
    internal Coordinate Start { get; }
    internal Coordinate End { get; }

    internal double MaxX()
    {
        return Math.Max(Start.X, End.X);
    }

    internal double MinX()
    {
        return Math.Min(Start.X, End.X);
    }
    internal double MaxY()
    {
        return Math.Max(Start.Y, End.Y);
    }

    internal double MinY()
    {
        return Math.Min(Start.Y, End.Y);
    }

    /// <summary>
    /// Divides by zero for a horizontal line.
    /// </summary>
    internal double GetX(double y)
    {
        double x = (y - Start.Y) / (End.Y - Start.Y) * (End.X - Start.X) + Start.X;
        return x;
    }

    /// <summary>
    /// Divides by zero for a vertical line.
    /// </summary>
    internal double GetY(double x)
    {
        double y = (x - Start.X) / (End.X - Start.X) * (End.Y - Start.Y) + Start.Y;
        return y;
    }

    internal Coordinate? FindIntersection(StraightLine intersectionLine)
    {
        double x0 = Start.X;
        double y0 = Start.Y;
        double x1 = End.X;
        double y1 = End.Y;

        double x2 = intersectionLine.Start.X;
        double y2 = intersectionLine.Start.Y;
        double x3 = intersectionLine.End.X;
        double y3 = intersectionLine.End.Y;

        // Calculate the parameters for the intersection
        double denominator = (x0 - x1) * (y2 - y3) - (y0 - y1) * (x2 - x3);

        // Check if lines are parallel (no intersection)
        if (denominator == 0)
        {
            return null; // Lines are parallel, no intersection
        }

        // Calculate the parameters for the intersection point
        double t = ((x0 - x2) * (y2 - y3) - (y0 - y2) * (x2 - x3)) / denominator;
        // t is measured along this segment and u along the other one; both must lie in [0, 1].
        double u = -((x0 - x1) * (y0 - y2) - (y0 - y1) * (x0 - x2)) / denominator;

        // Check if the intersection point lies within the given line segments
        if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
        {
            // Calculate the actual intersection point coordinates
            double xIntersection = x0 + t * (x1 - x0);
            double yIntersection = y0 + t * (y1 - y0);

            // Create and return a new Coordinate object representing the intersection point
            return new Coordinate(xIntersection, yIntersection);
        }

        return null; // Lines do not intersect within the given line segments
    }
}
