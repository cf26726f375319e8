/*
 * Represents a directed straight segment in the y–z plane and supplies its length, bounds,
 * interpolation, crossing with z = 0 and sampled points. Its integral methods integrate a function
 * over the region between the segment and the line z = 0, with y running from Start to End, so
 * reversing the segment flips the sign. All of them go through DoubleIntegral, which uses
 * three-point Gauss–Legendre quadrature in both directions.
 */
using MathNet.Numerics.Integration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services.GeometryService
{
    public class StraightLine
    {
        public StraightLine(Coordinate start, Coordinate end)
        {
            Start= start;
            End = end;
        }

        public Coordinate Start { get; }   
        public Coordinate End { get; }


        /// <summary>
        /// Euclidean length in the y–z plane; for example, (0,0) to (3,4) gives 5.
        /// </summary>
        internal double Length()
        {
            var distance = Math.Sqrt(Math.Pow(End.y - Start.y, 2) + Math.Pow(End.z - Start.z, 2));
            return (distance);
        }

        internal double MaxZ()
        {
            return (Math.Max(Start.z, End.z));
        }

        internal double MinZ()
        {
            return (Math.Min(Start.z, End.z));
        }

        internal double MaxY()
        {
            return (Math.Max(Start.y, End.y));
        }

        internal double MinY()
        {
            return (Math.Min(Start.y, End.y));
        }

        /// <summary>
        /// Double integral of 1 dz dy
        /// </summary>
        /// <returns></returns>
        internal double DoubleIntegralOf1()
        {

            // Gives the signed area between the segment and z = 0. For example, from (0,1) to
            // (2,1) it is ∫0..2 ∫0..1 dz dy = 2, and the reversed segment gives -2.
            Func<double, double, double> F = (double y, double z) => 1;
            return DoubleIntegral(F);
        }

        /// <summary>
        /// Double integral of z dz dy
        /// </summary>
        /// <returns></returns>
        internal double DoubleIntegralOfZ(double yStart = double.NaN, double yEnd = double.NaN)
        {

            // NaN marks an omitted bound, so the integral can be limited to part of the segment's
            // y-range; an omitted bound falls back to the segment's own end.
            if (double.IsNaN(yStart))
            {
                yStart = this.Start.y;
            }

            if (double.IsNaN(yEnd))
            {
                yEnd = this.End.y;
            }

            Func<double, double, double> F = (double y, double z) => z;
            return DoubleIntegral(F,yStart,yEnd);
        }

        /// <summary>
        /// Double integral of y dz dy
        /// </summary>
        /// <returns></returns>
        internal double DoubleIntegralOfY(double yStart = double.NaN, double yEnd = double.NaN)
        {
            // Same bound handling as DoubleIntegralOfZ: a NaN bound falls back to the segment's
            // own y.
            if(double.IsNaN(yStart))
            {
                yStart = this.Start.y;
            }

            if (double.IsNaN(yEnd))
            {
                yEnd = this.End.y;
            }

            Func<double, double, double> F = (double y, double z) => y;
            return DoubleIntegral(F,yStart,yEnd);
        }

        /// <summary>
        /// Double integral of z^2 dz dy
        /// </summary>
        /// <returns></returns>
        internal double DoubleIntegralOfZSquared()
        {

            Func<double, double, double> F = (double y, double z) => Math.Pow(z, 2);
            return DoubleIntegral(F);
        }

        /// <summary>
        /// Double integral of y^2 dz dy
        /// </summary>
        /// <returns></returns>
        internal double DoubleIntegralOfYSquared()
        {

            Func<double, double, double> F = (double y, double z) => Math.Pow(y, 2);
            return DoubleIntegral(F);
        }

        /// <summary>
        /// Double integral of yz dz dy
        /// </summary>
        /// <returns></returns>
        internal double DoubleIntegralOfYZ()
        {

            Func<double, double, double> F = (double y, double z) => z * y;
            return DoubleIntegral(F);
        }

        /// <summary>
        /// Returns the y where the segment strictly crosses z = 0, or an empty list. A segment that
        /// only touches z = 0 at an end point, or lies along it, gives no intersection.
        /// </summary>
        internal List<double> GetIntersectionsWithYAxis()
        {
            var result = new List<double>();

            if (MinZ() < 0 && MaxZ() > 0)
            {
                result.Add(GetY(0));
            }
            return result;
        }
                        
        /// <summary>
        /// Interpolates linearly by y; for example, on (0,0) to (2,4), y = 1 gives z = 2. Values of
        /// y outside the segment extrapolate along the same line.
        /// </summary>
        internal double GetZ (double y)
        {
            var z = ((y - Start.y) / (End.y - Start.y)) * (End.z - Start.z) + Start.z;
            return z;
        }

        /// <summary>
        /// The mirror of GetZ, interpolating y from z along the same line; on (0,0) to (2,4), z = 2
        /// gives y = 1.
        /// </summary>
        internal double GetY(double z)
        {
            var y = ((z - Start.z) / (End.z - Start.z)) * (End.y - Start.y) + Start.y;
            return (y);
        }

        /// <summary>
        /// Returns numberOfPoints evenly spaced points, including both end points; for example, 3
        /// points from (0,0) to (2,2) give (0,0), (1,1) and (2,2).
        /// </summary>
        internal List<Coordinate> GetPointsOnLine(int numberOfPoints)
        {
            List<Coordinate> pointsOnLine = new List<Coordinate>();
            double yspacing = (End.y - Start.y) / (numberOfPoints-1);
            double zspacing = (End.z - Start.z) / (numberOfPoints-1);

            for (int i = 0; i < numberOfPoints; i++)
            {
                double yValue = Start.y + i * yspacing;
                double zValue = Start.z + i * zspacing;
                pointsOnLine.Add(new Coordinate(yValue, zValue));
            }
            return pointsOnLine;
        }

        internal StraightLine Copy()
        {
            return new StraightLine(Start.Copy(), End.Copy());
        }

        /// <summary>
        /// The inner integral runs z from 0 up to GetZ(y) on the segment, and the outer integral
        /// runs y between the bounds. Three-point Gauss–Legendre is exact for polynomials up to
        /// degree five. That covers every integrand used here, since z is linear in y, so the
        /// results are exact for a straight segment.
        /// </summary>
        double DoubleIntegral(Func<double, double, double> functionOfYAndZ, double? y1=null, double? y2=null)
        {
            //y1 and y2 are yStart and yEnd of the line
            if (!y1.HasValue) y1 = Start.y;
            if (!y2.HasValue) y2 = End.y;

            var functionOfY = (double y) =>
            {
                var InnerFunctionOfZ = new Func<double, double>((double z) => functionOfYAndZ(y, z));
                return MathNet.Numerics.Integration.GaussLegendreRule.Integrate(InnerFunctionOfZ, 0, GetZ(y), 3);
            };


            var result = MathNet.Numerics.Integration.GaussLegendreRule.Integrate( functionOfY, y1.Value, y2.Value, 3); 
            
            // When Start.y equals End.y, GetZ divides zero by zero, so the integrand is NaN. Such
            // a vertical segment spans no width in y, and it counts as 0.
            if (double.IsNaN(result)) return 0.0;

            return result;
        }
    }
}
