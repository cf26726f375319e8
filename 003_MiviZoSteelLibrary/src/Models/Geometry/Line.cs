using MiviZo.Steel.Library.Enums;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Geometry
{
    /// <summary>
    /// Represent a line in the geometry of the cross-section.
    /// </summary>
    public abstract class Line
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Line"/> class.
        /// </summary>
        /// <param name="start">The coordinate of the start of the line.</param>
        /// <param name="end">The coordinate of the end of the line.</param>
        /// <param name="lineType">The type of the line.</param>
        public Line(Coordinate start, Coordinate end, LineType lineType)
        {
            // Start, End and LineType are fixed at construction. A subclass that derives fields
            // from them, as NegativeArc does in SetProperties, can compute those fields once in
            // its own constructor.
            Start = start;
            End = end;
            LineType = lineType;
        }

        /// <summary>
        /// Gets the coordinate of the start of the line.
        /// </summary>
        public Coordinate Start { get; }

        /// <summary>
        /// Gets the coordinate of the end of the line.
        /// </summary>
        public Coordinate End { get; }

        /// <summary>
        /// Gets the type of the line.
        /// </summary>
        public LineType LineType { get; }

        /// <summary>
        /// Gets the area above z line.
        /// </summary>
        /// <param name="z">The position of the z line.</param>
        /// <returns>The area of the area above the line.</returns>
        internal double GetAreaAboveZ(double z)
        {
            // The end ordinates plus every crossing with the level z split the edge into pieces
            // that each lie wholly above or wholly below z.
            List<double> intersections = new List<double>() { Start.y, End.y };
            intersections.AddRange(GetIntersectionsWithHoizontalLine(z));
            // The pieces are sorted in the direction the edge runs, so each piece integrates with
            // the edge's own sign. For Start.y = 4 and End.y = 0 with a crossing at 1, the order
            // is 4, 1, 0.
            if (Start.y > End.y)
                intersections.Sort((a, b) => { return b.CompareTo(a); });
            else
                intersections.Sort((a, b) => { return a.CompareTo(b); });

            double area = 0;

            for (int i = 0; i < intersections.Count - 1; i++)
            {
                // A piece is tested by its midpoint only. This is enough because the split points
                // already hold every crossing with z.
                if (GetZ((intersections[i] + intersections[i + 1]) / 2) >= z)
                {
                    area += DoubleIntegralOf1(intersections[i], intersections[i + 1]);
                    // This removes the strip below z, so only the part of the integral above the
                    // level is kept. For a piece from 0 to 2 at level z = 3, 2 * 3 = 6 is taken
                    // off.
                    area -= (intersections[i + 1] - intersections[i]) * z;
                }
            }

            return area;
        }

        /// <summary>
        /// Gets the area to the right of the y line.
        /// </summary>
        /// <param name="y">The y line.</param>
        /// <returns>The total area of the area to the right of the y line.</returns>
        internal double GetAreaAboveY(double y)
        {
            // The edge ends are clipped against the vertical line at y, and only the part with
            // ordinates of at least y is kept.
            List<double> intersections = new List<double>() { Start.y, End.y };
            intersections.RemoveAll((item) => { return item < y; });
            // If exactly one end lies on the kept side, y itself becomes the other limit. If
            // neither does, the edge adds nothing.
            if (intersections.Count == 1)
                intersections.Add(y);
            else if (intersections.Count == 0)
                return 0;
            // The same direction-preserving sort as in GetAreaAboveZ keeps the sign of the result
            // consistent with the direction of the edge.
            if (Start.y > End.y)
                intersections.Sort((a, b) => { return b.CompareTo(a); });
            else
                intersections.Sort((a, b) => { return a.CompareTo(b); });

            double area = 0;

            for (int i = 0; i < intersections.Count - 1; i++)
            {
                area += DoubleIntegralOf1(intersections[i], intersections[i + 1]);
            }

            return area;
        }

        /// <summary>
        /// Gets the double integral of the z-coordiante over the width of the line multiplied by the z-coordinate net to the y-axis. In other words
        /// the double integral of |z*z| over the width of the line.
        /// </summary>
        internal virtual double DoubleIntegralOfAbsZ()
        {
            // First we need to split the line at the intersections between the line and the net axis through the centroid
            List<double> intersections = new List<double>() { Start.y, End.y };
            // The split uses crossings with z = 0, so the net axis through the centroid is taken
            // to lie at z = 0. The coordinates have to be shifted to the centroid before this is
            // called.
            intersections.AddRange(GetIntersectionsWithHoizontalLine());
            if (Start.y > End.y)
                intersections.Sort((a, b) => { return b.CompareTo(a); });
            else
                intersections.Sort((a, b) => { return a.CompareTo(b); });

            double inertia = 0;

            // Then we remove the sign of the z-coordinate and then we equate the double integral for the lines
            for (int i = 0; i < intersections.Count - 1; i++)
            {
                // The value is a z-coordinate even though it is named midY. Its sign decides
                // whether the piece counts as positive or negative.
                double midY = GetZ((intersections[i] + intersections[i + 1]) / 2);
                if (midY >= 0)
                {
                    inertia += DoubleIntegralOfZ(intersections[i], intersections[i + 1]);
                }
                else if (midY <= 0)
                {
                    // Pieces below the axis are subtracted, which flips their sign so that |z| is
                    // integrated. A midpoint of exactly 0 is caught by the first branch.
                    inertia -= DoubleIntegralOfZ(intersections[i], intersections[i + 1]);
                }
            }

            return inertia;
        }

        /// <summary>
        /// Gets the double integral of the z-coordiante over the height of the line multiplied by the y-coordinate net to the z-axis. In other words
        /// the double integral of |z*y| over the height of the line.
        /// </summary>
        internal virtual double DoubleIntegralOfAbsY()
        {
            // First we need to split the line at the z-axis
            List<double> intersections = new List<double>() { Start.y, End.y };
            // A split at y = 0 is needed only when the edge's y-range strictly spans 0. An end
            // that lies exactly on 0 already bounds a piece.
            if(MinY()<0 && MaxY()>0)
                intersections.Add(0);
            if (Start.y > End.y)
                intersections.Sort((a, b) => { return b.CompareTo(a); });
            else
                intersections.Sort((a, b) => { return a.CompareTo(b); });

            double inertia = 0;

            // Then we remove the sign of the y-coordinate and then we equate the double integral for the lines
            for (int i = 0; i < intersections.Count - 1; i++)
            {
                // Here the midpoint of the y-range is tested directly, because the split is in y
                // and not on the curve.
                double midY = (intersections[i] + intersections[i + 1]) / 2;
                if (midY >= 0)
                {
                    inertia += DoubleIntegralOfY(intersections[i], intersections[i + 1]);
                }
                else if (midY <= 0)
                {
                    inertia -= DoubleIntegralOfY(intersections[i], intersections[i + 1]);
                }
            }

            return inertia;
        }

        /// <summary>
        /// Get the line mirrored around the Z-axis.
        /// </summary>
        /// <returns>The line mirrored around the Z-axis.</returns>
        internal Line MirrorLineAroundZAxis()
        {
            // Mirroring negates y and keeps z.
            Coordinate newStart = new Coordinate(-Start.y, Start.z);
            Coordinate newEnd = new Coordinate(-End.y, End.z);

            switch (this)
            {
                case StraightLine straightLine:
                    // Start and end are swapped because mirroring reverses the direction around
                    // the outline. Without the swap, every signed integral of the mirrored edge
                    // would flip sign.
                    return new StraightLine(newEnd, newStart, LineType);
                case NegativeArc negativeArc:
                    // Arc kind and radius carry over unchanged. Reversing the direction together
                    // with the reflection keeps the bulge on the same side in z.
                    return new NegativeArc(newEnd, newStart, negativeArc.Radius, LineType);
                case PositiveArc positiveArc:
                    return new PositiveArc(newEnd, newStart, positiveArc.Radius, LineType);
                default:
                    // Only the three known edge kinds can be mirrored. Any other subclass throws
                    // here.
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the length of the line.
        /// </summary>
        /// <returns>The length of the line</returns>
        internal abstract double Length();

        /// <summary>
        /// Gets the maximum z value of the line.
        /// </summary>
        /// <returns>The maximum z value of the line.</returns>
        internal abstract double MaxZ();

        /// <summary>
        /// Gets the minimum z value of the line.
        /// </summary>
        /// <returns>The minimum z value of the line.</returns>
        internal abstract double MinZ();

        /// <summary>
        /// Gets the maximum y value of the line.
        /// </summary>
        /// <returns>The maximum y value of the line.</returns>
        internal abstract double MaxY();

        /// <summary>
        /// Gets the minimum y value of the line.
        /// </summary>
        /// <returns>The minimum y value of the line.</returns>
        internal abstract double MinY();

        /// <summary>
        /// Gets the double integral of 1 over the length of the line.
        /// </summary>
        /// <returns>The double integral of 1 over the length of the line.</returns>
        internal abstract double DoubleIntegralOf1(double yStart = double.NaN, double yEnd = double.NaN);

        /// <summary>
        /// Gets the double integral of the z-coordiante over the width of the line.
        /// </summary>
        internal abstract double DoubleIntegralOfZ(double yStart = double.NaN, double yEnd = double.NaN);
        
        /// <summary>
        /// Gets the double integral of the y-coordiante over the height of the line.
        /// </summary>
        internal abstract double DoubleIntegralOfY(double yStart = double.NaN, double yEnd = double.NaN);

        /// <summary>
        /// Gets the double integral of z^2 over the line.
        /// </summary>
        /// <returns>The double integral of z^2 over the line.</returns>
        internal abstract double DoubleIntegralOfZSquared();

        /// <summary>
        /// Gets the double integral of y^2 over the line.
        /// </summary>
        /// <returns>The double integral of y^2 over the line.</returns>
        internal abstract double DoubleIntegralOfYSquared();

        /// <summary>
        /// Gets the double integral of yz over the line.
        /// </summary>
        /// <returns>The double integral of yz over the line.</returns>
        internal abstract double DoubleIntegralOfYZ();

        /// <summary>
        /// Gets the intersections with a horizontal line.
        /// </summary>
        /// <returns>The intersections with a horizontal line.</returns>
        internal abstract List<double> GetIntersectionsWithHoizontalLine(double z = 0);

        /// <summary>
        /// Sets some properties if necesarry.
        /// </summary>
        internal abstract void SetProperties();

        /// <summary>
        /// Gets the local z-coordinate on a line from local y-coordinate.
        /// </summary>
        /// <param name="y">The y-coordinate.</param>
        /// <returns>The local z-coordinate.</returns>
        internal abstract double GetZ(double y);

        /// <summary>
        /// Gets the local y-coordinate on a line from local z-coordinate.
        /// </summary>
        /// <param name="z">The z-coordinate.</param>
        /// <returns>The local y-coordinate.</returns>
        internal abstract double GetY(double z);

        /// <summary>
        /// Gets the double integral of zy^2 + z^3 over the line.
        /// </summary>
        /// <returns>The double integral of zy^2 + z^3 over the line.</returns>
        internal abstract double GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3();

        /// <summary>
        /// Gets the double integral of yy^2 + yz^3 over the line.
        /// </summary>
        /// <returns>The double integral of yy^2 + yz^3 over the line.</returns>
        internal abstract double GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3();

        /// <summary>
        /// This returns a new edge built from copies of the coordinates and the same radius and
        /// line type.
        /// </summary>
        internal abstract Line Copy();
    }
}
