using MathNet.Numerics.Integration;
using MiviZo.Steel.Library.Enums;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Geometry
{
    /// <summary>
    /// Represents an arc that has an z-value smaller than the start and end coordinate.
    /// </summary>
    public class NegativeArc : Line
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NegativeArc"/> class.
        /// </summary>
        /// <param name="start">The start coordinates of the line.</param>
        /// <param name="end">The end coordinates of the line.</param>
        /// <param name="radius">The radius of the arc.</param>
        /// <param name="lineType">The <see cref="LineType"/> of the line.</param>
        public NegativeArc(Coordinate start, Coordinate end, double radius, MiviZo.Steel.Library.Enums.LineType lineType) : base(start, end, lineType)
        {
            // Radius has to be assigned before SetProperties, because the centre is computed from
            // it.
            Radius = radius;
            SetProperties();
        }

        /// <summary>
        /// Gets the radius of the arc.
        /// </summary>
        public double Radius { get; }

        /// <summary>
        /// a and b are the centre's y and z. They become NaN when the radius is shorter than half
        /// the chord, and every integral then falls back to 0.
        /// </summary>
        private double a { get; set; }

        private double b { get; set; }

        /// <summary>
        /// Gets the length of the line.
        /// </summary>
        /// <returns>The length of the line.</returns>
        internal override double Length()
        {
            // If no centre exists, the length is reported as 0.
            if (Double.IsNaN(a) || Double.IsNaN(b))
                return 0;

            // This is the distance from the chord midpoint to the centre. From it, ys (the chord
            // length) and d (the arc height) are rebuilt.
            double distOOC = Math.Sqrt(Math.Pow((Start.y + End.y) / 2 - a, 2) + Math.Pow((Start.z + End.z) / 2 - b, 2));
            double ys = 2 * Radius * Math.Sqrt(1 - Math.Pow(distOOC / Radius, 2));
            double d = Radius - Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(ys, 2) / 4);
            // (d + ys²/4d) equals the radius. The arc length is then the radius times asin(ys /
            // radius). For example, a half circle of radius 1 gives ys = 2 and d = 1, so asin(1) *
            // 1 = π/2 (this formula returns that value for a half circle).
            return Math.Asin(ys / (d + Math.Pow(ys, 2) / (4 * d))) * (d + Math.Pow(ys, 2) / (4 * d));
        }

        /// <summary>
        /// Gets the maximum z-value of the line.
        /// </summary>
        /// <returns>The maximum z-value of the line.</returns>
        internal override double MaxZ()
        {
            return Math.Max(Start.z, End.z);
        }

        /// <summary>
        /// Gets the minimum z-value of the line.
        /// </summary>
        /// <returns>The minimum z-value of the line.</returns>
        internal override double MinZ()
        {
            // When no centre exists, the lowest point falls back to the lower of the two end
            // points.
            if (Double.IsNaN(b))
                return Math.Min(Start.z, End.z);
            // The lowest point of the circle, b − Radius, is used as if the arc always reaches it.
            return b - Radius;
        }

        /// <summary>
        /// Gets the maximum y value of the line.
        /// </summary>
        /// <returns>The maximum y value of the line.</returns>
        internal override double MaxY()
        {
            return Math.Max(Start.y, End.y);
        }

        /// <summary>
        /// Gets the minimum y value of the line.
        /// </summary>
        /// <returns>The minimum y value of the line.</returns>
        internal override double MinY()
        {
            return Math.Min(Start.y, End.y);
        }

        /// <summary>
        /// Gets the double integral of 1 over the length of the line.
        /// </summary>
        /// <returns>The double integral of 1 over the length of the line.</returns>
        internal override double DoubleIntegralOf1(double yStart = Double.NaN, double yEnd = Double.NaN)
        {
            if (Double.IsNaN(a) || Double.IsNaN(b))
                return 0;
            if (Double.IsNaN(yStart))
                yStart = Start.y;
            if (Double.IsNaN(yEnd))
                yEnd = End.y;

            // This is the closed form of the integral of the lower half-circle z = b − √(R² − (y −
            // a)²) between yStart and yEnd. The Round(…, 10) calls clip tiny rounding errors so
            // that asin and sqrt do not return NaN at the chord ends, where |y − a| is about R.
            return -(Math.Pow(Radius, 2) * Math.Asin(Math.Round((yEnd - a) / Radius, 10)) + (yEnd - a) * Math.Sqrt(Math.Round(-Math.Pow(yEnd, 2) + 2 * a * yEnd + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) - 2 * b * yEnd - Math.Pow(Radius, 2) * Math.Asin(Math.Round((yStart - a) / Radius, 10)) + (a - yStart) * Math.Sqrt(Math.Round(-Math.Pow(yStart, 2) + 2 * a * yStart + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) + 2 * b * yStart) / 2;
        }

        /// <summary>
        /// Gets the double integral of the z-coordiante over the width of the line.
        /// </summary>
        internal override double DoubleIntegralOfZ(double yStart = Double.NaN, double yEnd = Double.NaN)
        {
            if (Double.IsNaN(yStart))
                yStart = Start.y;
            if (Double.IsNaN(yEnd))
                yEnd = End.y;
            // A zero-width span adds nothing, and the closed form is skipped for it.
            if (yStart == yEnd || Double.IsNaN(a) || Double.IsNaN(b))
                return 0;

            // This is the closed form of the integral of z²/2 under the lower half-circle, rounded
            // in the same way as DoubleIntegralOf1 to stay inside the domain of asin and sqrt.
            return -(3 * b * Math.Pow(Radius, 2) * Math.Asin(Math.Round((yEnd - a) / Radius, 10)) + 3 * b * (yEnd - a) * Math.Sqrt(Math.Round(-(yEnd - Radius - a) * (yEnd + Radius - a), 10)) + Math.Pow(yEnd, 3) - 3 * a * Math.Pow(yEnd, 2) - 3 * (Math.Pow(Radius, 2) + Math.Pow(b, 2) - Math.Pow(a, 2)) * yEnd - 3 * b * Math.Pow(Radius, 2) * Math.Asin(Math.Round((yStart - a) / Radius, 10)) - 3 * b * (yStart - a) * Math.Sqrt(Math.Round(-(yStart - Radius - a) * (yStart + Radius - a), 10)) - Math.Pow(yStart, 3) + 3 * a * Math.Pow(yStart, 2) + 3 * (Math.Pow(Radius, 2) + Math.Pow(b, 2) - Math.Pow(a, 2)) * yStart) / 6;
        }

        /// <summary>
        /// Gets the double integral of the y-coordiante over the height of the line.
        /// </summary>
        internal override double DoubleIntegralOfY(double yStart = Double.NaN, double yEnd = Double.NaN)
        {
            if (Double.IsNaN(yStart))
                yStart = Start.y;
            if (Double.IsNaN(yEnd))
                yEnd = End.y;
            if (Double.IsNaN(a) || Double.IsNaN(b))
                return 0;

            // This is the closed form of the integral of y·z under the arc, taken as the
            // start-point term minus the end-point term.
            return (3 * a * Math.Pow(Radius, 2) * Math.Asin(Math.Round((yStart - a) / Radius, 10)) + Math.Sqrt(Math.Round(-Math.Pow(yStart, 2) + 2 * a * yStart + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) * (2 * Math.Pow(yStart, 2) - a * yStart - 2 * Math.Pow(Radius, 2) - Math.Pow(a, 2)) - 3 * b * Math.Pow(yStart, 2)) / 6 - (3 * a * Math.Pow(Radius, 2) * Math.Asin(Math.Round((yEnd - a) / Radius, 10)) + Math.Sqrt(Math.Round(-Math.Pow(yEnd, 2) + 2 * a * yEnd + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) * (2 * Math.Pow(yEnd, 2) - a * yEnd - 2 * Math.Pow(Radius, 2) - Math.Pow(a, 2)) - 3 * b * Math.Pow(yEnd, 2)) / 6;
        }

        /// <summary>
        /// Gets the double integral of z^2 over the line.
        /// </summary>
        /// <returns>The double integral of z^2 over the line.</returns>
        internal override double DoubleIntegralOfZSquared()
        {
            if (Double.IsNaN(a) || Double.IsNaN(b))
                return 0;

            // The z² integral covers the whole edge only, always from Start.y to End.y, with no
            // partial span.
            return ((-3 * Math.Pow(Radius, 4) - 12 * Math.Pow(b, 2) * Math.Pow(Radius, 2)) * Math.Asin(Math.Round((End.y - a) / Radius, 10)) + Math.Sqrt(Math.Round(-Math.Pow(End.y, 2) + 2 * a * End.y + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) * (2 * Math.Pow(End.y, 3) - 6 * a * Math.Pow(End.y, 2) + (-5 * Math.Pow(Radius, 2) - 12 * Math.Pow(b, 2) + 6 * Math.Pow(a, 2)) * End.y + 5 * a * Math.Pow(Radius, 2) + 12 * a * Math.Pow(b, 2) - 2 * Math.Pow(a, 3)) - 8 * b * Math.Pow(End.y, 3) + 24 * a * b * Math.Pow(End.y, 2) + (24 * b * Math.Pow(Radius, 2) + 8 * Math.Pow(b, 3) - 24 * Math.Pow(a, 2) * b) * End.y + (3 * Math.Pow(Radius, 4) + 12 * Math.Pow(b, 2) * Math.Pow(Radius, 2)) * Math.Asin(Math.Round((Start.y - a) / Radius, 10)) + 8 * b * Math.Pow(Start.y, 3) + Math.Sqrt(Math.Round(-Math.Pow(Start.y, 2) + 2 * a * Start.y + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) * (-2 * Math.Pow(Start.y, 3) + 6 * a * Math.Pow(Start.y, 2) + (5 * Math.Pow(Radius, 2) + 12 * Math.Pow(b, 2) - 6 * Math.Pow(a, 2)) * Start.y - 5 * a * Math.Pow(Radius, 2) - 12 * a * Math.Pow(b, 2) + 2 * Math.Pow(a, 3)) - 24 * a * b * Math.Pow(Start.y, 2) + (-24 * b * Math.Pow(Radius, 2) - 8 * Math.Pow(b, 3) + 24 * Math.Pow(a, 2) * b) * Start.y) / 24;
        }

        /// <summary>
        /// Gets the double integral of y^2 over the line.
        /// </summary>
        /// <returns>The double integral of y^2 over the line.</returns>
        internal override double DoubleIntegralOfYSquared()
        {
            if (Double.IsNaN(a) || Double.IsNaN(b))
                return 0;

            // The y² integral also covers the whole edge only.
            return ((3 * Math.Pow(Radius, 4) + 12 * Math.Pow(a, 2) * Math.Pow(Radius, 2)) * Math.Asin(Math.Round((Start.y - a) / Radius, 10)) + Math.Sqrt(Math.Round(-Math.Pow(Start.y, 2) + 2 * a * Start.y + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) * (6 * Math.Pow(Start.y, 3) - 2 * a * Math.Pow(Start.y, 2) + (-3 * Math.Pow(Radius, 2) - 2 * Math.Pow(a, 2)) * Start.y - 13 * a * Math.Pow(Radius, 2) - 2 * Math.Pow(a, 3)) - 8 * b * Math.Pow(Start.y, 3)) / 24 - ((3 * Math.Pow(Radius, 4) + 12 * Math.Pow(a, 2) * Math.Pow(Radius, 2)) * Math.Asin(Math.Round((End.y - a) / Radius, 10)) + Math.Sqrt(Math.Round(-Math.Pow(End.y, 2) + 2 * a * End.y + Math.Pow(Radius, 2) - Math.Pow(a, 2), 10)) * (6 * Math.Pow(End.y, 3) - 2 * a * Math.Pow(End.y, 2) + (-3 * Math.Pow(Radius, 2) - 2 * Math.Pow(a, 2)) * End.y - 13 * a * Math.Pow(Radius, 2) - 2 * Math.Pow(a, 3)) - 8 * b * Math.Pow(End.y, 3)) / 24;
        }

        /// <summary>
        /// Gets the double integral of yz over the line.
        /// </summary>
        /// <returns>The double integral of yz over the line.</returns>
        internal override double DoubleIntegralOfYZ()
        {
            if (Double.IsNaN(a) || Double.IsNaN(b))
                return 0;

            // The yz integral covers the whole edge. Its sign follows the direction of the edge in
            // the same way as the other integrals.
            return -((a * b * Math.Pow(Radius, 2) * Math.Asin(Math.Round((End.y - a) / Radius, 10))) / 2) - Math.Pow(End.y, 4) / 8 + (a * Math.Pow(End.y, 3)) / 3 + ((Math.Pow(Radius, 2) + Math.Pow(b, 2) - Math.Pow(a, 2)) * Math.Pow(End.y, 2)) / 4 - (b * Math.Sqrt(Math.Round(-(End.y - Radius - a) * (End.y + Radius - a), 10)) * ((End.y - a) * (2 * End.y + a) - 2 * Math.Pow(Radius, 2))) / 6 + (a * b * Math.Pow(Radius, 2) * Math.Asin(Math.Round((Start.y - a) / Radius, 10))) / 2 + Math.Pow(Start.y, 4) / 8 - (a * Math.Pow(Start.y, 3)) / 3 - ((Math.Pow(Radius, 2) + Math.Pow(b, 2) - Math.Pow(a, 2)) * Math.Pow(Start.y, 2)) / 4 + (b * Math.Sqrt(Math.Round(-(Start.y - Radius - a) * (Start.y + Radius - a), 10)) * ((Start.y - a) * (2 * Start.y + a) - 2 * Math.Pow(Radius, 2))) / 6;
        }

        /// <summary>
        /// Sets some properties of the line.
        /// </summary>
        internal override void SetProperties()
        {
            double midY = (Start.y + End.y) / 2;
            double midZ = (Start.z + End.z) / 2;
            // dist is the chord length. If Start equals End, it is 0 and the division makes a and
            // b NaN.
            double dist = Math.Sqrt(Math.Pow(End.y - Start.y, 2) +
                            Math.Pow(End.z - Start.z, 2));
            // The centre is placed at distance √(R² − (chord/2)²) from the chord midpoint, along
            // the chord's normal. The side is picked by the direction of the edge so that the arc
            // bulges toward lower z. For example, from (0,0) to (2,0) with R = 1, the centre is
            // (1,1) and the lowest point is at z = 0.
            if (Start.y <= End.y)
            {
                a = midY + Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(dist / 2, 2)) *
                       (Start.z - End.z) / dist;
                b = midZ + Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(dist / 2, 2)) *
                       (End.y - Start.y) / dist;
            }
            else
            {
                a = midY - Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(dist / 2, 2)) *
                       (Start.z - End.z) / dist;
                b = midZ - Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(dist / 2, 2)) *
                       (End.y - Start.y) / dist;
            }
        }

        /// <summary>
        /// Gets the intersections with a horizontal line.
        /// </summary>
        /// <returns>The intersections with a horizontal line.</returns>
        internal override List<double> GetIntersectionsWithHoizontalLine(double z = 0)
        {
            List<double> intersections = new List<double>();

            // These are both crossings of the full circle with the level z. A level beyond the
            // circle gives NaN, which is filtered out below.
            double y1 = -Math.Sqrt(-Math.Pow(b - z, 2) + Math.Pow(Radius, 2)) + a;
            double y2 = Math.Sqrt(-Math.Pow(b - z, 2) + Math.Pow(Radius, 2)) + a;

            // Only crossings inside the edge's y-range and no higher than its end points are
            // kept.
            if (!double.IsNaN(y1) && y1 <= MaxY() && y1 >= MinY() && z <= MaxZ())
                intersections.Add(y1);
            if (!double.IsNaN(y2) && y2 <= MaxY() && y2 >= MinY() && z <= MaxZ())
                intersections.Add(y2);

            return intersections;
        }

        /// <summary>
        /// Gets the local z-coordinate on a line from local y-coordinate.
        /// </summary>
        /// <param name="y">The y-coordinate.</param>
        /// <returns>The local z-coordinate.</returns>
        internal override double GetZ(double y)
        {
            // This is the lower half of the circle, the part below the centre.
            return b - Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(y - a, 2));
        }

        /// <summary>
        /// Gets the local y-coordinate on a line from local z-coordinate.
        /// </summary>
        /// <param name="z">The z-coordinate.</param>
        /// <returns>The local y-coordinate.</returns>
        internal override double GetY(double z)
        {
            // The branch of the circle is picked by which end is higher and on which side that
            // end lies. This assumes z increases toward that end across the whole arc.
            if ((Start.z > End.z) == (Start.y > End.y))
                return a + Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(z - b, 2));
            return a - Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(z - b, 2));
        }

        /// <summary>
        /// Gets the double integral of zy^2 + z^3 over the line.
        /// </summary>
        /// <returns>The double integral of zy^2 + z^3 over the line.</returns>
        internal override double GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3()
        {
            double yStart = Start.y;
            double yEnd = End.y;

            // This and the next method use numerical integration from Start.y to End.y instead of
            // a closed form.
            return DoubleIntegral((y, z) => z * (Math.Pow(y, 2) + Math.Pow(z, 2)), yStart, yEnd);
        }

        /// <summary>
        /// Gets the double integral of yy^2 + yz^3 over the line.
        /// </summary>
        /// <returns>The double integral of yy^2 + yz^3 over the line.</returns>
        internal override double GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3()
        {
            double yStart = Start.y;
            double yEnd = End.y;

            return DoubleIntegral((y, z) => y * (Math.Pow(y, 2) + Math.Pow(z, 2)), yStart, yEnd);
        }

        internal override Line Copy()
        {
            Coordinate start = new Coordinate(Start.y, Start.z);
            Coordinate end = new Coordinate(End.y, End.z);
            return new NegativeArc(start, end, Radius, LineType);
        }

        private double DoubleIntegral(Func<double, double, double> functionOfYAndZ, double? y1 = null, double? y2 = null)
        {
            if (y1 == null)
                y1 = Start.y;
            if (y2 == null)
                y2 = End.y;

            // This is a composite Simpson rule with 6 partitions in each direction. The inner
            // integral runs in z from 0 to the arc. The result is approximate and depends on a
            // smooth integrand.
            double result = SimpsonRule.IntegrateComposite((y) =>
                    SimpsonRule.IntegrateComposite((z) =>
                        functionOfYAndZ(y, z),
                    0, GetZ(y), 6), y1.Value, y2.Value, 6);
            // NaN here, for example from a missing centre, is turned into 0, in line with the
            // closed forms.
            if (Double.IsNaN(result))
                return 0;
            return result;
        }
    }
}
