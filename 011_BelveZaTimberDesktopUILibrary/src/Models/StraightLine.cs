/*
 * Straight segment between two coordinates; the extents are the smaller or larger endpoint value,
 * and GetZ and GetY interpolate linearly along the segment.
 */
using BelveZa.Timber.DesktopUI.Library.Helpers;
using System;
using System.Linq;

namespace BelveZa.Timber.DesktopUI.Library.Models
{
    public class StraightLine : Line
    {
        public StraightLine(Coordinate start, Coordinate end) : base(start, end)
        {
        }

        public override double MaxZ()
        {
            return Math.Max(Start.z, End.z); 
        }

        public override double MinZ()
        {
            return Math.Min(Start.z, End.z);
        }

        public override double MaxY()
        {
            return Math.Max(Start.y, End.y);
        }

        public override double MinY()
        {
            return Math.Min(Start.y, End.y);
        }

        internal override double GetZ(double y)
        {
            // Example: from (y 0, z 0) to (y 10, z 20), y 5 gives z 10; equal Start.y and End.y
            // divide by zero and give infinity or NaN.
            double z = (y - Start.y) / (End.y - Start.y) * (End.z - Start.z) + Start.z;

            return z;
        }

        internal override double GetY(double z)
        {
            // Inverse of GetZ; equal Start.z and End.z likewise divide by zero.
            double y = (z - Start.z) / (End.z - Start.z) * (End.y - Start.y) + Start.y;

            return y;
        }
    }
}
