/*
 * A mutable point in the section's y-z plane: Move shifts it in place, which is how shapes
 * relocate every line and circle that holds the same object, while Copy and RotatePointAround0
 * return new points, the rotation taking its angle in radians, counterclockwise from +y toward +z.
 */
using System;

namespace BelveZa.Concrete.Library.Services.GeometryService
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

        internal Coordinate RotatePointAround0(double angle)
        {
            double angleRad = angle;

            // Compute rotation
            double cosTheta = Math.Cos(angleRad);
            double sinTheta = Math.Sin(angleRad);
            double nyInsertY = y * cosTheta - z * sinTheta;
            double nyInsertZ = y * sinTheta + z * cosTheta;

            return new Coordinate(nyInsertY, nyInsertZ);
        }

        internal Coordinate Copy()
        {
            return new Coordinate(y, z);
        }
        internal void Move(double ey, double ez)
        {
            y += ey;
            z += ez;
        }
    }
}
