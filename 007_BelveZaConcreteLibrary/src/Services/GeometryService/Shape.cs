/*
 * Represents a cross-section as closed boundary lines plus any number of circles, and derives
 * area, first moments and second moments by summing per-line integrals scaled by Weight, then
 * adding each circle's own result. Circles carry their own weight, so bars enter as transformed
 * areas. Moving never rebuilds a shape: GetAllCoordinates collects the Coordinate objects it holds
 * and each is shifted in place, so everything sharing an object moves together. Copy gives an
 * independent shape to move, rotate or clip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services.GeometryService
{
    public class Shape
    {
        public Shape(List<StraightLine> lines, List<CircularShape>? circularShape = null, double weight = 1)
        {
            Lines = lines;
            // A null list becomes an empty one, so the property loops never meet null.
            if (circularShape != null)
            {
                CircularShapes = circularShape;
            }
            else
                CircularShapes = new List<CircularShape>();
            Weight = weight;
        }

        public List<StraightLine> Lines { get; }
        public List<CircularShape> CircularShapes { get; }
        public double Weight { get; }

        internal virtual double A()
        {
            double result = 0;
            foreach (var item in Lines)
            {
                result += Weight * item.DoubleIntegralOf1();
            }
            foreach (var circular in CircularShapes)
            {
                result += circular.A();
            }
            return result;
        }

        internal virtual double Sy()
        {
            double result = 0;
            foreach (var item in Lines)
            {
                result += Weight * item.DoubleIntegralOfZ();
            }
            foreach (var circular in CircularShapes)
            {
                result += circular.Sy();
            }
            return result;
        }
        internal virtual double Sz()
        {
            double result = 0;
            foreach (var item in Lines)
            {
                result += Weight * item.DoubleIntegralOfY();
            }
            foreach (var circular in CircularShapes)
            {
                result += circular.Sz();
            }
            return result;
        }
        internal virtual double Iy()
        {
            double result = 0;
            foreach (var item in Lines)
            {
                result += Weight * item.DoubleIntegralOfZSquared();
            }
            foreach (var circular in CircularShapes)
            {
                result += circular.Iy();
            }
            return result;
        }
        internal virtual double Iz()
        {
            double result = 0;
            foreach (var item in Lines)
            {
                result += Weight * item.DoubleIntegralOfYSquared();
            }
            foreach (var circular in CircularShapes)
            {
                result += circular.Iz();
            }
            return result;
        }
        internal virtual double Iyz()
        {
            double result = 0;
            foreach (var item in Lines)
            {
                result += Weight * item.DoubleIntegralOfYZ();
            }
            foreach (var circular in CircularShapes)
            {
                result += circular.Iyz();
            }
            return result;
        }

        internal virtual Shape Copy()
        {

            List<StraightLine> copiedLines = new List<StraightLine>();
            foreach (var line in Lines)
            {
                copiedLines.Add(line.Copy());
            }
            List<CircularShape> copiedCircularShapes = new List<CircularShape>();
            foreach (var item in CircularShapes)
            {
                copiedCircularShapes.Add(item.Copy());
            }
            return new Shape(copiedLines, copiedCircularShapes, Weight);
        }

        internal List<Coordinate> GetAllCoordinates()
        {
            List<Coordinate> coordinates = new List<Coordinate>();
            var shapes = CircularShapes.Concat(new List<Shape>() { this });
            // Because this shape is in the sequence too, a CircularShape's own centre is collected
            // along with its child circles' centres; only one level of children is read.
            coordinates.AddRange(shapes.Where(item => item is CircularShape).Select(item => ((CircularShape)item).CenterCoordinate));
            coordinates.AddRange(shapes.SelectMany(item => item.Lines).SelectMany(line => new List<Coordinate>() { line.Start, line.End }));

            // Coordinate does not override equality, so Distinct removes only the same object met
            // twice, such as a corner shared by two lines, and each object is then moved exactly
            // once.
            coordinates = coordinates.Distinct().ToList();
            return coordinates;
        }

        internal void MoveCenterToCentroid()
        {
            var coordinates = GetAllCoordinates();
            MoveCenterToCentroid(coordinates);
        }
        internal void MoveCenterByDistance(double ey, double ez)
        {
            var coordinates = GetAllCoordinates();
            MoveCenterByDistance(coordinates, ey, ez);
        }
        protected void MoveCenterToCentroid(List<Coordinate> coordinates)
        {
            var area = A();
            // Sz integrates y, so Sz/A is the y centroid, held in ez and passed into the ey slot,
            // while Sy/A is the z centroid; for a rectangle from (0,0) to (2,4), A = 8, Sz = 8 and
            // Sy = 16, so points shift by (−1, −2).
            var ez = Sz() / area;
            var ey = Sy() / area;
            MoveCenterByDistance(coordinates, ez, ey);
        }
        protected void MoveCenterByDistance(List<Coordinate> coordinates, double ey, double ez)
        {
            foreach (var item in coordinates)
            {
                // Subtracting the offset carries that point to the origin, so after
                // MoveCenterToCentroid Sy and Sz come out near zero.
                item.Move(-ey, -ez);
            }
        }

        internal string GetShapeString()
        {
            var result = "";

            // One row of y values and one row of z values, two per line as start then end,
            // tab-separated, followed by each circle's own block.
            result += $"y \t";
            foreach (var item in Lines)
            {

                result += $"{item.Start.y}\t";
                result += $"{item.End.y}\t";
            }
            result += $"\n";
            result += $"z \t";
            foreach (var item in Lines)
            {

                result += $"{item.Start.z}\t";
                result += $"{item.End.z}\t";
            }
            result += $"\n";

            result += $"\n";


            foreach (var item in CircularShapes)
            {
                result += item.GetShapeString();
            }
            // Decimal points become commas, which also touches text already returned by child
            // circles.
            result = result.Replace(".", ",");
            return result;
        }

        internal virtual List<Coordinate> GetPerimeterCoordinates()
        {
            List<Coordinate> coordinates = new List<Coordinate>();
            foreach (var line in Lines)
            {
                // Ten points are requested per line; circles are not walked here, and
                // CircularShape supplies its own 40-point ring.
                coordinates.AddRange(line.GetPointsOnLine(10));
            }
            return coordinates;
        }
    }
}
