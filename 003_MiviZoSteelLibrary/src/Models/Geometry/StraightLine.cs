/*
 * Straight segment between two y–z coordinates, giving length, bounds, linear interpolation and
 * section integrals. Every integral covers the region between z = 0 and the segment, with y
 * running from one end to the other. The inner integral uses Simpson's rule in z from 0 to
 * GetZ(y), and the outer one uses Gauss-Legendre in y. Swapping the ends, or having the segment
 * lie below z = 0, flips the sign of the result.
 */
using MiviZo.Steel.Library.Enums;
using System;
using System.Collections.Generic;
using MathNet.Numerics.Integration;

namespace MiviZo.Steel.Library.Models.Geometry
{
    public class StraightLine : Line
    {
        public StraightLine(Coordinate start, Coordinate end, LineType lineType = LineType.Internal)
            : base(start, end, lineType)
        {
            SetProperties();
        }

        /// <summary>
        /// Euclidean distance between the ends, e.g. (0,0) to (3,4) gives 5.
        /// </summary>
        internal override double Length()
        {
            return Math.Sqrt(Math.Pow(End.y - Start.y, 2) + Math.Pow(End.z - Start.z, 2));
        }

        internal override double MaxZ()
        {
            return Math.Max(Start.z, End.z);
        }

        internal override double MinZ()
        {
            return Math.Min(Start.z, End.z);
        }

        internal override double MaxY()
        {
            return Math.Max(Start.y, End.y);
        }

        internal override double MinY()
        {
            return Math.Min(Start.y, End.y);
        }

        /// <summary>
        /// A NaN bound falls back to that endpoint's y, so callers can integrate a sub-range of y.
        /// For example, (0,2) to (3,2) gives 3 × 2 = 6, and the reversed segment gives −6.
        /// </summary>
        internal override double DoubleIntegralOf1(double yStart = double.NaN, double yEnd = double.NaN)
        {
            if (double.IsNaN(yStart)) yStart = Start.y;
            if (double.IsNaN(yEnd)) yEnd = End.y;
            return DoubleIntegral((y, _) => 1, yStart, yEnd);
        }

        internal override double DoubleIntegralOfZ(double yStart = double.NaN, double yEnd = double.NaN)
        {
            if (double.IsNaN(yStart)) yStart = Start.y;
            if (double.IsNaN(yEnd)) yEnd = End.y;
            return DoubleIntegral((_, z) => z, yStart, yEnd);
        }

        internal override double DoubleIntegralOfY(double yStart = double.NaN, double yEnd = double.NaN)
        {
            if (double.IsNaN(yStart)) yStart = Start.y;
            if (double.IsNaN(yEnd)) yEnd = End.y;
            return DoubleIntegral((y, _) => y, yStart, yEnd);
        }

        /// <summary>
        /// The squared and product integrals always run over the full y-range of the segment.
        /// </summary>
        internal override double DoubleIntegralOfZSquared()
        {
            Func<double, double, double> zSquared = (_, z) => Math.Pow(z, 2);
            return DoubleIntegral(zSquared);
        }

        internal override double DoubleIntegralOfYSquared()
        {
            Func<double, double, double> ySquared = (y, _) => Math.Pow(y, 2);
            return DoubleIntegral(ySquared);
        }

        internal override double DoubleIntegralOfYZ()
        {
            Func<double, double, double> yz = (y, z) => z * y;
            return DoubleIntegral(yz);
        }

        internal override List<double> GetIntersectionsWithHoizontalLine(double z = 0)
        {
            List<double> res = new List<double>();
            // Strict comparisons mean an end lying exactly on z, or a horizontal segment, yields
            // no intersection; the horizontal case also keeps GetY from dividing by zero.
            if (MinZ() < z && MaxZ() > z)
            {
                res.Add(GetY(z));
            }
            return res;
        }

        internal override void SetProperties() { }

        internal override double GetZ(double y)
        {
            // Linear interpolation along the segment, e.g. (0,0) to (2,4) at y = 1 gives 2. A
            // vertical segment divides by zero here.
            return (y - Start.y) / (End.y - Start.y) * (End.z - Start.z) + Start.z;
        }

        internal override double GetY(double z)
        {
            return (z - Start.z) / (End.z - Start.z) * (End.y - Start.y) + Start.y;
        }

        internal override double GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3()
        {
            var yStart = Start.y;
            var yEnd = End.y;
            return DoubleIntegral((y, z) => z * (Math.Pow(y, 2) + Math.Pow(z, 2)), yStart, yEnd);
        }

        internal override double GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3()
        {
            var yStart = Start.y;
            var yEnd = End.y;
            return DoubleIntegral((y, z) => y * (Math.Pow(y, 2) + Math.Pow(z, 2)), yStart, yEnd);
        }

        /// <summary>
        /// The copy gets newly constructed coordinates built from the same values and keeps the
        /// same line type.
        /// </summary>
        internal override Line Copy()
        {
            var start = new Coordinate(Start.y, Start.z);
            var end = new Coordinate(End.y, End.z);
            return new StraightLine(start, end, LineType);
        }

        private double DoubleIntegral(Func<double, double, double> functionOfYAndZ, double? y1 = null, double? y2 = null)
        {
            y1 ??= Start.y;
            y2 ??= End.y;
            // Composite Simpson with 2 intervals in z, exact for polynomials up to cubic; 3-point
            // Gauss-Legendre in y, exact for polynomials up to degree 5.
            var res = GaussLegendreRule.Integrate((y) =>
            {
                return SimpsonRule.IntegrateComposite((z) =>
                {
                    return functionOfYAndZ(y, z);
                }, 0, GetZ(y), 2);
            }, y1.Value, y2.Value, 3);
            // For a vertical segment the y-interval has zero width, but GetZ gives 0/0 = NaN,
            // which spreads through both rules. Returning 0 matches the zero area between such a
            // segment and z = 0.
            if(double.IsNaN(res)) return 0;
            return res;
        }
    }
}
