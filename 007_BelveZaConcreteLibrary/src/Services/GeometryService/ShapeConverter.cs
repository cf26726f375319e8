/*
 * Builds Shape objects from concrete sections and derives new shapes from them by rotation and by
 * cutting off the cracked zone. Section builders centre the concrete outline on the origin and add
 * each longitudinal bar as a circle weighted by steel modulus over effective concrete modulus.
 * Rotation and cracking both act on a copy recentred on its centroid; cracking passes the outline
 * to NetTopologySuite as a polygon with y as X and z as Y, intersects it with a horizontal band
 * and turns the result back into lines.
 */
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.Library.Services.GeometryService
{
    class ShapeConverter
    {
        internal static Shape GetRotatedShape(Shape shape, double rotation)
        {
            // Coordinates are moved in place, so the rotation is applied to this copy only.
            Shape shapeWithChangedRotation = shape.Copy();
            shapeWithChangedRotation.MoveCenterToCentroid();
            List<Coordinate> coordinatesWithChangedRotation = shapeWithChangedRotation.GetAllCoordinates();
            foreach (var item in coordinatesWithChangedRotation)
            {
                double newYPosition = item.y;
                double newZPosition = item.z;
                // Points at the origin and a zero rotation keep their position and get a zero
                // move.
                if (!(item.y == 0 && item.z == 0) && rotation != 0)
                {
                    // Calculate the hypotenuse (distance from the origin)
                    double r = Math.Sqrt(Math.Pow(item.y, 2) + Math.Pow(item.z, 2));

                    // Calculate the angle theta from the positive y-axis
                    double theta = Math.Atan2(item.z, item.y);

                    // Rotate the angle by the rotation
                    theta += rotation;

                    // Convert back to Cartesian coordinates
                    newYPosition = r * Math.Cos(theta);
                    // For (1,0) and a rotation of π/2, r = 1 and θ = π/2, giving about (0,1), so
                    // the rotation is counterclockwise from +y toward +z, in radians.
                    newZPosition = r * Math.Sin(theta);

                }
                // Coordinate can only be changed through Move, so the new position is reached by
                // moving by the difference.
                double moveY = newYPosition - item.y;
                double moveZ = newZPosition - item.z;
                item.Move(moveY, moveZ);
            }
            return shapeWithChangedRotation;
        }

        internal static Shape GetCrackedShape(Shape shape,double x)
        {
            Shape crackedShape = shape.Copy();
            // The copy is recentred so the cut is measured from its top fibre in centroid
            // coordinates.
            crackedShape.MoveCenterToCentroid();
            var maximumZValue = crackedShape.Lines.Max(item => item.MaxZ());
            // Keeps the band from x below the top up to the top; for a 500-deep rectangle centred
            // on 0 and x = 100 the band is z = 150 to 250.
            var polygon = ClipPolygonWithBoundsToPolygon(crackedShape.Lines, maximumZValue - x, maximumZValue);
            List<Coordinate> newCoordinates = new List<Coordinate>();
            // A null result, from an invalid intersection, leaves no concrete lines, so the new
            // shape holds only the bars.
            if(polygon != null)
            {
                newCoordinates = ConvertCoordinates(polygon.Coordinates.ToList());
            }
            var newLines = GetStraightLinesBetweenCoordinates(newCoordinates);
            // All bar circles are carried over, including any in the cut-off part, with the
            // original weight; the result is a plain Shape, so for a circular section only the
            // clipped inscribed diamond counts as concrete.
            var newShape = new Shape(newLines, crackedShape.CircularShapes.ToList(), shape.Weight);
            // Recentring on the cracked centroid moves the bar centres too, since they belong to
            // the new shape.
            newShape.MoveCenterToCentroid();
            return newShape;
        }
        private static List<Coordinate> ConvertCoordinates(List<NetTopologySuite.Geometries.Coordinate> coordinates)
        {
            List<Coordinate> coordinates1 = new List<Coordinate>();
            foreach (var coordinate in coordinates)
            {
                // X and Y map back to y and z, rounded to the same 8 decimals used when building
                // polygons.
                coordinates1.Add(new Coordinate(Math.Round(coordinate.X,8), Math.Round(coordinate.Y,8)));
            }
            return coordinates1;
        }
        internal static Shape GetShapeForConcreteSection(IConcreteSection concreteSection, double Eceff, List<LongitudinalReinforcement>? effectiveLongitudinalReinforcement = null)
        {
            // Pattern matching picks the overload for the concrete type, and any other section
            // type throws.
            switch (concreteSection)
            {
                case RectangularConcreteSection section:
                    return GetShapeForConcreteSection(section, Eceff, effectiveLongitudinalReinforcement);
                case CircularConcreteSection section:
                    return GetShapeForConcreteSection(section, Eceff, effectiveLongitudinalReinforcement);
                case TShapeConcreteSection section:
                    return GetShapeForConcreteSection(section, Eceff, effectiveLongitudinalReinforcement);
                default:
                    throw new Exception("Section type is not implemented");
            }

        }
        private static Shape GetShapeForConcreteSection(RectangularConcreteSection concreteSection, double Eceff, List<LongitudinalReinforcement>? effectiveLongitudinalReinforcement = null)
        {

            // Corners are centred on the origin and visited bottom-left, top-left, top-right,
            // bottom-right; for 300 wide by 500 high they are (±150, ±250), and adjacent lines
            // share the same corner objects.
            Coordinate path1Start = new Coordinate(-concreteSection.Width / 2, -concreteSection.Height / 2);
            Coordinate path2Start = new Coordinate(-concreteSection.Width / 2, concreteSection.Height / 2);
            Coordinate path3Start = new Coordinate(concreteSection.Width / 2, concreteSection.Height / 2);
            Coordinate path4Start = new Coordinate(concreteSection.Width / 2, -concreteSection.Height / 2);

            List<StraightLine> straightLines = new List<StraightLine>
            {
                new StraightLine(path1Start, path2Start),
                new StraightLine(path2Start, path3Start),
                new StraightLine(path3Start, path4Start),
                new StraightLine(path4Start, path1Start)
            };
            List<CircularShape> circularShapes;
            // An effective bar list, when given, replaces the section's own bars.
            if (effectiveLongitudinalReinforcement != null)
                circularShapes = ConvertReinforcementToShape(effectiveLongitudinalReinforcement, Eceff);
            else
                circularShapes = ConvertReinforcementToShape(concreteSection.LongitudinalReinforcements, Eceff);
            return new Shape(straightLines, circularShapes);
        }
        private static Shape GetShapeForConcreteSection(TShapeConcreteSection concreteSection, double Eceff, List<LongitudinalReinforcement>? effectiveLongitudinalReinforcement = null)
        {
            // The flange sits at the top: for height 600, flange 800×150 and web 300, the outline
            // runs from (−150,−300) up to (−150,150), out to (−400,150), up to (−400,300), across
            // to (400,300) and down the other side to (150,−300), centred on mid-height rather
            // than the centroid.
            Coordinate start = new Coordinate(-concreteSection.WidthWeb / 2, -concreteSection.Height / 2);
            Coordinate corner1 = new Coordinate(-concreteSection.WidthWeb / 2, concreteSection.Height / 2 - concreteSection.ThicknessFlange);
            Coordinate corner2 = new Coordinate(-concreteSection.WidthFlange / 2, concreteSection.Height / 2 - concreteSection.ThicknessFlange);
            Coordinate corner3 = new Coordinate(-concreteSection.WidthFlange / 2, concreteSection.Height / 2);
            Coordinate corner4 = new Coordinate(concreteSection.WidthFlange / 2, concreteSection.Height / 2);
            Coordinate corner5 = new Coordinate(concreteSection.WidthFlange / 2, concreteSection.Height / 2 - concreteSection.ThicknessFlange);
            Coordinate corner6 = new Coordinate(concreteSection.WidthWeb / 2, concreteSection.Height / 2 - concreteSection.ThicknessFlange);
            Coordinate end = new Coordinate(concreteSection.WidthWeb / 2, -concreteSection.Height / 2);

            List<StraightLine> straightLines = new List<StraightLine>
            {
                new StraightLine(start, corner1),
                new StraightLine(corner1, corner2),
                new StraightLine(corner2, corner3),
                new StraightLine(corner3, corner4),
                new StraightLine(corner4, corner5),
                new StraightLine(corner5, corner6),
                new StraightLine(corner6, end),
                new StraightLine(end, start)
            };
            List<CircularShape> circularShapes;
            if (effectiveLongitudinalReinforcement != null)
                circularShapes = ConvertReinforcementToShape(effectiveLongitudinalReinforcement, Eceff);
            else
                circularShapes = ConvertReinforcementToShape(concreteSection.LongitudinalReinforcements, Eceff);
            return new Shape(straightLines, circularShapes);
        }
        private static Shape GetShapeForConcreteSection(CircularConcreteSection concreteSection, double Eceff, List<LongitudinalReinforcement>? effectiveLongitudinalReinforcement = null)
        {
            Coordinate center = new Coordinate(0, 0);


            List<CircularShape> circularShapesF = new List<CircularShape>();
            if (effectiveLongitudinalReinforcement != null)
                circularShapesF.AddRange(ConvertReinforcementToShape(effectiveLongitudinalReinforcement, Eceff));
            else
                circularShapesF.AddRange(ConvertReinforcementToShape(concreteSection.LongitudinalReinforcements, Eceff));
            // The concrete is one CircularShape at the origin with the bars nested in it, so its
            // properties include them.
            return new CircularShape(center, concreteSection.Diameter, circularShapesF);
        }

        private static List<CircularShape> ConvertReinforcementToShape(List<LongitudinalReinforcement> longitudinalReinforcements, double Eceff)
        {
            List<CircularShape> circularShapes = new List<CircularShape>();
            foreach (var item in longitudinalReinforcements)
            {
                double Es = item.Material.Es;
                // The local EcEff is the modular ratio Es/Eceff used as the bar's weight; for Es =
                // 200000 and Eceff = 10000 each bar counts 20 times its own area.
                double EcEff = Es / Eceff;
                double yposition = item.yPosition;
                double zposition = item.zPosition;
                Coordinate position = new Coordinate(yposition, zposition);
                circularShapes.Add(new CircularShape(position, item.Rebar.NominelDiameter, weight: EcEff));
            }
            return circularShapes;
        }
        private static Polygon CreatePolygon(List<StraightLine> straightLines)
        {
            List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();
            foreach (var item in straightLines)
            {
                // Each line gives its start and end, so inner corners appear twice, and the final
                // end matches the first start to close the ring NetTopologySuite requires;
                // rounding to 8 decimals keeps that match exact.
                coordinates.Add(new NetTopologySuite.Geometries.Coordinate(Math.Round(item.Start.y,8), Math.Round(item.Start.z,8)));
                coordinates.Add(new NetTopologySuite.Geometries.Coordinate(Math.Round(item.End.y, 8), Math.Round(item.End.z, 8)));
            }
            var factory = new GeometryFactory();
            var poly = factory.CreatePolygon(coordinates.ToArray());
            return poly;
        }
        private static List<StraightLine> GetStraightLinesBetweenCoordinates(List<Coordinate> coordinates)
        {
            List<StraightLine> shapes = new List<StraightLine>();
            if (coordinates != null && coordinates.Any())
            {
                // The list is copied so the caller's list is not extended.
                List<Coordinate> coordinatesClosed = coordinates.ToList();
                //Add closing coordinates
                if(coordinatesClosed.First().y != coordinatesClosed.Last().y ||
                   coordinatesClosed.First().z != coordinatesClosed.Last().z)
                {
                    // The first object itself is appended, so the closing line ends on the same
                    // Coordinate the first line starts from; four open corners give five points
                    // and four lines.
                    coordinatesClosed.Add(coordinates.First());
                }

                for (int i = 1; i < coordinatesClosed.Count; i++)
                {
                    shapes.Add(new StraightLine(coordinatesClosed[i-1], coordinatesClosed[i]));
                }
            }
            return shapes;
        }
        private static NetTopologySuite.Geometries.Geometry? ClipPolygonWithBoundsToPolygon(List<StraightLine> straightLines, double zLowerBound, double zUpperBound)
        {
            Polygon PolygonS = CreatePolygon(straightLines);
            List<Coordinate> allCoordinates = straightLines.SelectMany(item => new List<Coordinate>() { item.Start, item.End }).ToList();
            // The cutting rectangle reaches 1 unit past the outline on each side in y, so only the
            // z bounds trim the shape.
            double lowerYBound = allCoordinates.Min(item => item.y) - 1;
            double higherYBound = allCoordinates.Max(item => item.y) + 1;
            List<Coordinate> polygonCoordinates = new List<Coordinate>
            {
                new Coordinate(lowerYBound, zLowerBound),
                new Coordinate(lowerYBound, zUpperBound),
                new Coordinate(higherYBound, zUpperBound),
                new Coordinate(higherYBound, zLowerBound)
            };
            var allStraightLines = GetStraightLinesBetweenCoordinates(polygonCoordinates);
            Polygon cutPolygon = CreatePolygon(allStraightLines);
            var intersected = PolygonS.Intersection(cutPolygon);
            if (intersected.IsValid)
            {
                return intersected;
            }
            return null;
        }
    }
}
