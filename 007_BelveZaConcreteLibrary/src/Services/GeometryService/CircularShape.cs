/*
 * Models a circle, used both as a circular concrete section and as a weighted reinforcing bar,
 * whose section properties come from closed-form circle formulas rather than from the boundary
 * lines held by the base Shape. The constructor still hands the base four straight lines joining
 * the circle's top, bottom, left and right points, so code that reads Lines, such as coordinate
 * moving and clipping, sees that inscribed diamond. Each property adds the matching property of
 * nested circles, so a circle holding bars returns concrete plus weighted steel in one call.
 */
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.Services.GeometryService
{
    public class CircularShape:Shape
    {
        /// <summary>
        /// The four points lie one radius from the centre along each axis; for centre (0,0) and
        /// diameter 2 they are (0,-1), (-1,0), (0,1) and (1,0), and they are new Coordinate objects
        /// separate from CenterCoordinate.
        /// </summary>
        private static List<StraightLine> GetCircularShapeLines(Coordinate centerCoordinate, double diameter)
        {
            double radius = diameter / 2;
            Coordinate lowZCoordinateInCenter = new Coordinate(centerCoordinate.y, centerCoordinate.z - radius);
            Coordinate lowYCoordinateInCenter = new Coordinate(centerCoordinate.y - radius, centerCoordinate.z);
            Coordinate highZCoordinateInCenter = new Coordinate(centerCoordinate.y, centerCoordinate.z + radius);
            Coordinate highYCoordinateInCenter = new Coordinate(centerCoordinate.y + radius, centerCoordinate.z);

            List<StraightLine> straightLines = new List<StraightLine>
            {
                new StraightLine(lowZCoordinateInCenter, lowYCoordinateInCenter),
                new StraightLine(lowYCoordinateInCenter, highZCoordinateInCenter),
                new StraightLine(highZCoordinateInCenter, highYCoordinateInCenter),
                new StraightLine(highYCoordinateInCenter, lowZCoordinateInCenter)
            };
            return straightLines;
        }

        public CircularShape(Coordinate centerCoordinate, double diameter, List<CircularShape>? circularShape = null, double weight = 1) : base(GetCircularShapeLines(centerCoordinate,diameter),circularShape, weight)
        {
            CenterCoordinate = centerCoordinate;
            Diameter = diameter;
        }

        public Coordinate CenterCoordinate { get; }
        public double Diameter { get; }

        private double OwnArea()
        {
            // Weighted circle area Weight·π·d²/4; for d = 2 and weight 20 this gives 20π.
            return Weight * Math.PI / 4 * Math.Pow(Diameter, 2);
        }

        internal override double A()
        {
            var result = Weight * Math.PI / 4 * Math.Pow(Diameter, 2);
            foreach (var circularShape in CircularShapes)
            {
                result += circularShape.A();
            }
            return result;
        }
        internal override double Sy()
        {
            // Sy is the first moment about the y axis, so the weighted area is multiplied by the
            // centre's z, while Sz below uses y.
            var result = OwnArea() * CenterCoordinate.z;
            foreach (var circularShape in CircularShapes)
            {
                result += circularShape.Sy();
            }
            return result;
        }
        internal override double Sz()
        {
            var result = OwnArea() * CenterCoordinate.y;
            foreach (var circularShape in CircularShapes)
            {
                result += circularShape.Sz();
            }
            return result;
        }
        internal override double Iy()
        {
            // Own second moment π·d⁴/64 plus the parallel-axis term A·z²; for d = 2, weight 1 and
            // centre z = 3 this is π/4 + 9π.
            var result = Weight * Math.PI / 64 * Math.Pow(Diameter, 4) + OwnArea() * Math.Pow(CenterCoordinate.z, 2);
            foreach (var circularShape in CircularShapes)
            {
                result += circularShape.Iy();
            }
            return result;
        }
        internal override double Iz()
        {
            var result = Weight * Math.PI / 64 * Math.Pow(Diameter, 4) + OwnArea() * Math.Pow(CenterCoordinate.y, 2);
            foreach (var circularShape in CircularShapes)
            {
                result += circularShape.Iz();
            }
            return result;
        }
        internal override double Iyz()
        {
            // A circle has no product of inertia about its own centre, so only the parallel-axis
            // term A·y·z remains.
            var result = OwnArea() * CenterCoordinate.y * CenterCoordinate.z;
            foreach (var circularShape in CircularShapes)
            {
                result += circularShape.Iyz();
            }
            return result;
        }

        internal override CircularShape Copy()
        {
            // The centre is copied, but the same CircularShapes list is passed on, so nested
            // circles are shared with the original.
            return new CircularShape(CenterCoordinate.Copy(), Diameter, CircularShapes, Weight);
        }

        internal override List<Coordinate> GetPerimeterCoordinates()
        {
            // 40 points 9° apart, starting at (centre.y + r, centre.z) and turning from +y toward
            // +z; the first point is not repeated at the end.
            int DividerPoints = 40;
            List<Coordinate> coordinates = new List<Coordinate>();

            double angleIncrement = 360.0 / DividerPoints;
            double radius = Diameter / 2;
            for (int i = 0; i < DividerPoints; i++)
            {
                double angle = Math.PI * (i * angleIncrement) / 180;

                double newY = CenterCoordinate.y + radius * Math.Cos(angle);
                double newZ = CenterCoordinate.z + radius * Math.Sin(angle);


                coordinates.Add(new Coordinate(newY, newZ));
            }
            return coordinates;
        }
    }
}
