/*
 * Rotates plane coordinates about the origin or about a given center, always returning new
 * Coordinate lists. RotateAroundCenter shifts the points so the center sits at the origin, passes
 * them to Rotate, then shifts them back. Rotate works point by point in polar form, with the angle
 * in radians because it feeds Math.Cos and Math.Sin.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

public static class GeometryService
{
    public static List<Coordinate> RotateAroundCenter(List<Coordinate> coordinates, double rotation, double centerX, double centerY)
    {
        double tol = 1e-12;
        int numPoints = coordinates.Count;
        List<Coordinate> centeredCoordinates = new List<Coordinate>();

        // If last point is almost the same as first point, skip the last point.
        if (numPoints > 1 && Math.Abs(coordinates[0].X - coordinates[numPoints - 1].X) + Math.Abs(coordinates[0].Y - coordinates[numPoints - 1].Y) < tol)
        {
            numPoints--;
        }

        // Adjust for center point
        for (int i = 0; i < numPoints; i++)
        {
            double x = coordinates[i].X - centerX;
            double y = coordinates[i].Y - centerY;
            centeredCoordinates.Add(new Coordinate(x, y));
        }

        var rotatedCoordinates = Rotate(centeredCoordinates, rotation);

        // Create a new list to hold the adjusted points (add back the center)
        var adjustedPoints = new List<Coordinate>();
        for (int i = 0; i < numPoints; i++)
        {
            // Add back the center to the points.
            double x = rotatedCoordinates[i].X + centerX;
            double y = rotatedCoordinates[i].Y + centerY;
            adjustedPoints.Add(new Coordinate(x, y));
        }
        return adjustedPoints;
    }
    public static List<Coordinate> Rotate(List<Coordinate> coordinates, double rotation)
    {
        List<Coordinate> rotatedCoordinates = new List<Coordinate>();
        // Rotate each point
        foreach (var coordinate in coordinates)
        {
            double x = coordinate.X;
            double y = coordinate.Y;

            // Origin points and a zero rotation skip the polar round trip and are copied exactly.
            // For example, (1, 0) turned by pi/2 gives radius 1 and angle pi/2, so roughly (0, 1).
            if ((coordinate.X != 0 || coordinate.Y != 0) && (rotation != 0))
            {
                double point_radius = Math.Sqrt(Math.Pow(coordinate.X, 2) + Math.Pow(coordinate.Y, 2));
                double point_angle = Math.Atan2(coordinate.Y, coordinate.X);
                point_angle += rotation;
                x = point_radius * Math.Cos(point_angle);
                y = point_radius * Math.Sin(point_angle);
            }
            rotatedCoordinates.Add(new Coordinate(x, y));
        }
        return rotatedCoordinates;
    }
}
