using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using NetTopologySuite.Geometries;
using System.Text;
using Coordinate = BelveZa.Concrete.BendingMomentCapacity.Library.Models.Coordinate;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

/// <summary>
/// Decomposes a polygon into multiple trapezoids. Once decomposed, the properties of the trapezoids can be computed (area, area centroid, etc.).
/// References:
/// - https://stackoverflow.com/questions/18526197/polygon-clipping-and-filling.
/// - https://stackoverflow.com/questions/23455353/polygon-clipping-and-filling/
/// - https://stackoverflow.com/questions/38924098/applying-the-sutherland-hodgman-algorithm.
/// - https://stackoverflow.com/questions/10792295/c-sharp-implementation-of-sutherland-hodgman-polygon-clipping-algorithm.
/// - https://en.wikipedia.org/wiki/Shoelace_formula#Triangle_formula.
/// - https://stackoverflow.com/questions/435055/tooltiptriangle-rasterization/
/// - https://www.gamedev.net/forums/topic/295943-is-this-a-better-point-in-triangle-test-2d/.
/// </summary>
public class TrapezoidalDecomposition
{
    /// <summary>
    /// Keyed by a string built from all the coordinates of each polygon, so two polygons share an
    /// entry only when all their coordinates match. The cache is never cleared and grows
    /// with every distinct clip for the life of the instance.
    /// </summary>
    private Dictionary<string, Geometry> memoizationCache = [];

    public TrapezoidalDecomposition() { }

    /// <summary>
    /// Slices the polygon into horizontal bands between consecutive distinct vertex heights and
    /// turns each band into a trapezoid. An input with a single distinct height yields no layers,
    /// and the area check then expects zero area.
    /// </summary>
    internal List<ConcreteLayer> ComputeTrapezoidalLayers(List<Coordinate> coordinates)
    {
        List<Coordinate> coordinatesRounded = [];
        coordinates.ForEach(item => coordinatesRounded.Add(new Coordinate(Math.Round(item.X, 8), Math.Round(item.Y, 8)))); // We round the coordinates at the start of the algorithm, so that shared sides will be the same across multiple basic trapezoidal layers.

        // Coordinate equality is used to close the ring, so an already closed input is not closed
        // twice. A duplicated closing point would add a zero-length edge, which the intersection
        // scan skips as horizontal.
        if (coordinatesRounded.First() != coordinatesRounded.Last())
            coordinatesRounded.Add(coordinatesRounded.First()); // We make sure that the last coordinate is the same as the first coordinate.

        // Sorted from top to bottom, so index i - 1 is always the upper bound of band i. For
        // heights 500, 300 and 0, the bands are 500 to 300 and 300 to 0.
        List<double> distinctYCoordinates = coordinatesRounded
            .Select(p => Math.Round(p.Y, 8))
            .Distinct()
            .OrderByDescending(y => y).ToList(); // Transform the outer polygon in a list of distinct y values of its coordinates.
        List<ConcreteLayer> concreteLayers = [];
        for (var i = 1; i < distinctYCoordinates.Count; i++)

        {
            double lowerYBound = distinctYCoordinates[i];
            double upperYBound = distinctYCoordinates[i - 1];

            List<double> xIntersectionsLowerYBound = GetXIntersectionsAtY(coordinatesRounded, lowerYBound);
            // At a vertex height, the scan line also hits the edges of the neighbouring band,
            // which gives extra x values. Moving 1e-8 up into the band reads the edges that bound
            // this band only. The offset matches the 8-decimal rounding, so it stays inside the
            // band.
            if (xIntersectionsLowerYBound.Count >= 2)
                xIntersectionsLowerYBound = GetXIntersectionsAtY(coordinatesRounded, lowerYBound + 0.00000001);
               
            List<double> xIntersectionsUpperYBound = GetXIntersectionsAtY(coordinatesRounded, upperYBound);
            // Same as the lower bound, but moved down into the band.
            if(xIntersectionsUpperYBound.Count >= 2) 
                xIntersectionsUpperYBound = GetXIntersectionsAtY(coordinatesRounded, upperYBound - 0.00000001);

            // A band the scan line does not cross gets no layer. Any area it had then shows up as
            // a mismatch in VerifyAreaSame.
            if (!xIntersectionsLowerYBound.Any() || !xIntersectionsUpperYBound.Any())
                continue;

            // Only the outermost intersections are kept, so a band that crosses a hole or a notch
            // is treated as one solid trapezoid.
            Coordinate p1 = new Coordinate(Math.Round(xIntersectionsLowerYBound.Min(), 8), Math.Round(lowerYBound, 8)); // Bottom left.
            Coordinate p2 = new Coordinate(Math.Round(xIntersectionsLowerYBound.Max(), 8), Math.Round(lowerYBound, 8)); // Bottom right.
            Coordinate p3 = new Coordinate(Math.Round(xIntersectionsUpperYBound.Min(), 8), Math.Round(upperYBound, 8)); // Top left.
            Coordinate p4 = new Coordinate(Math.Round(xIntersectionsUpperYBound.Max(), 8), Math.Round(upperYBound, 8)); // Top right.
            double height = upperYBound - lowerYBound;

            double topWidth = Math.Round((xIntersectionsUpperYBound.Max() - xIntersectionsUpperYBound.Min()), 8);
            double bottomWidth = Math.Round((xIntersectionsLowerYBound.Max() - xIntersectionsLowerYBound.Min()), 8);

            ConcreteLayer trapezoidalLayer = new ConcreteLayer(height, topWidth, bottomWidth, p1, p2, p3, p4, 0, 0); // We don't assign a stress contour here since we haven't decomposed the polygon yet. 

            concreteLayers.Add(trapezoidalLayer);
        }

        // Throws when the layers do not rebuild the section, so a non-convex outline fails here
        // rather than giving a wrong capacity.
        VerifyAreaSame(concreteLayers, coordinatesRounded);

        return concreteLayers;
    }

    /// <summary>
    /// Computes all the x coordinates where the horizontal line at level y intersects the polygon.
    /// Note that, because of rounding errors, some intersections might not be found (it should give at least two intersections, though).
    /// </summary>
    /// <param name="coordinates"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private List<double> GetXIntersectionsAtY(List<Coordinate> coordinates, double y)
    {
        List<double> intersections = [];
        for (int i = 0; i < coordinates.Count - 1; i++) // Go through all coordinates of the polygon (except the last one since it is the same as the first one).
        {
            Coordinate p1 = coordinates[i];
            Coordinate p2 = coordinates[i + 1];

            // A line exactly at a vertex height matches both edges that meet at that vertex.
            // Distinct() in the return merges the identical x values.
            if (p1.Y <= y && p2.Y >= y || (p1.Y >= y && p2.Y <= y)) // Checks if the provided y value is within the provided y coordinates order does not matter.
            {
                // A horizontal edge gives no single crossing point, and dividing by its zero
                // height would give NaN or infinity.
                if (Math.Abs(p2.Y - p1.Y) < 0.00000001)
                    continue; // No intersection (horizontal line).
                // Linear interpolation. For p1.Y = 0, p2.Y = 100 and y = 25, yCoef is 0.25, and
                // with X going from 0 to 40 this gives x = 10.
                var yCoef = (y - p1.Y) / (p2.Y - p1.Y); // Calculate how far is the provided y coordinate between the two nearest polygon y coordinates (in relative percentage).
                var x = p1.X + yCoef * (p2.X - p1.X); // Calculate the associated x coordinate for the provided y by applying the same logic.
                intersections.Add(Math.Round(x, 8));
            }
        }
        return intersections.Distinct().ToList(); // Get rid of duplicates.
    }

    /// <summary>
    /// Clips the polygon within the specified y bounds.
    /// This function is useful for cutting out a polygon within a certain y range
    /// </summary>
    /// <param name="coordinates"></param>
    /// <param name="yLowerBound"></param>
    /// <param name="yUpperBound"></param>
    /// <returns></returns>
    public Geometry ClipPolygonWithBoundsToPolygon(List<Coordinate> coordinates, double yLowerBound, double yUpperBound)
    {
        Polygon polygon = CreatePolygon(coordinates);
        // The box is made wider than the polygon so that its vertical sides never touch the
        // polygon's edges. If they coincided, degenerate slivers could appear.
        double xMin = coordinates.MinX() - 1; // We add a 1mm tolerance on both sides to compute a proper intersection.
        double xMax = coordinates.MaxX() + 1;

        List<Coordinate> clippingBoxCoordinates = [
            new Coordinate(xMin, yLowerBound),
            new Coordinate(xMin, yUpperBound),
            new Coordinate(xMax, yUpperBound),
            new Coordinate(xMax, yLowerBound)];

        Polygon clippingBox = CreatePolygon(clippingBoxCoordinates);

        Geometry intersectionResult = IntersectPolygons(polygon, clippingBox); // This is where the magic happens.
        return intersectionResult;
    }

    /// <summary>
    /// Decomposes the polygon into trapezoidal layers by clipping it between each pair of consecutive distinct y coordinates
    /// and taking the extremities of the top and bottom segments of each clipped part.
    /// </summary>
    /// <param name="coordinates"></param>
    /// <returns></returns>
    internal List<ConcreteLayer> ConvertCoordinatesToTrapezoidalLayers(List<Coordinate> coordinates)
    {
        List<ConcreteLayer> concreteLayers = [];

        List<double> distinctYCoordinates = coordinates
            .Select(item => (Math.Round(item.Y, 8))).Distinct()
            .OrderByDescending(item => item).ToList();

        Polygon outerPolygon = CreatePolygon(coordinates);

        // The variable names are swapped: yMax holds the lower height and yMin the upper one. They
        // are passed in that order as the lower and upper bounds of the clip.
        for (int i = 1; i < distinctYCoordinates.Count; i++)
        {
            double yMax = distinctYCoordinates[i];
            double yMin = distinctYCoordinates[i - 1];

            Geometry intersection = ClipPolygonWithBoundsToPolygon(coordinates, yMax, yMin);

            // IntersectPolygons returns null for invalid or near-zero-area results.
            if (intersection == null)
                continue; // No need to create a trapezoidal layer represented by a polygon representing a null surface. In other words, there is nothing left once the polygon is cut with the clipping box.

            var yMaxCurrent = intersection.Coordinates.Max(item => Math.Round(item.Y, 8));
            var yMinCurrent = intersection.Coordinates.Min(item => Math.Round(item.Y, 8));

            // Comparing the 8-decimal rounding on both sides keeps points that differ only by
            // floating-point noise in the same edge.
            var points1 = intersection.Coordinates.Where(item => Math.Round(item.Y, 8) == yMaxCurrent).OrderBy(item => item.X).ToList(); // Find the top segment of the trapezoidal, whether it's generated by one or more coordinate. Only the extremities matter.
            var points2 = intersection.Coordinates.Where(item => Math.Round(item.Y, 8) == yMinCurrent).OrderBy(item => item.X).ToList(); // Find the bottom segment of the trapezoidal, whether it's generated by one or more coordinate. Only the extremities matter.

            Coordinate p1 = ConvertCoordinate(points2.First()); // Bottom left.
            Coordinate p2 = ConvertCoordinate(points2.Last()); // Bottom right.
            Coordinate p3 = ConvertCoordinate(points1.First()); // Top left.
            Coordinate p4 = ConvertCoordinate(points1.Last()); // Top right.

            double width1 = Math.Round(points1.Max(item => item.X) - points1.Min(item => item.X), 8);
            double width2 = Math.Round(points2.Max(item => item.X) - points2.Min(item => item.X), 8);

            ConcreteLayer concreteLayer = new ConcreteLayer(yMaxCurrent - yMinCurrent, width1, width2, p1, p2, p3, p4, 0, 0); // We don't assign a stress contour here since we haven't decomposed the polygon yet.

            concreteLayers.Add(concreteLayer);
        }

        return concreteLayers;
    }

    /// <summary>
    /// Creates a new polygon from the coordinates. Used instead of directly the constructor to avoid a technical memoization bug, plus this extends the `Polygon` constructor by rounding the coordinate points.
    /// </summary>
    /// <param name="coordinates"></param>
    /// <returns></returns>
    private Polygon CreatePolygon(List<Coordinate> coordinates)
    {
        List<NetTopologySuite.Geometries.Coordinate> points = new List<NetTopologySuite.Geometries.Coordinate>();
        foreach (var item in coordinates)
        {
            points.Add(new NetTopologySuite.Geometries.Coordinate(Math.Round(item.X, 8), Math.Round(item.Y, 8)));
        }
        // The ring must be closed before GeometryFactory.CreatePolygon will accept it. The closing
        // point is rounded the same way as the others, so the two ends compare equal.
        if (points.First().X != points.Last().X || points.First().Y != points.Last().Y)
        {
            points.Add(new NetTopologySuite.Geometries.Coordinate(Math.Round(coordinates.First().X, 8), Math.Round(coordinates.First().Y, 8)));
        }
        Polygon polygon = new GeometryFactory().CreatePolygon(points.ToArray());
        return polygon;
    }

    /// <summary>
    /// Simple conversion from one coordinate to another. This allows to switch between the coordinate implementation used in this library and the NetTopologySuite one.
    /// </summary>
    /// <param name="coordinate"></param>
    /// <returns></returns>
    private Coordinate ConvertCoordinate(NetTopologySuite.Geometries.Coordinate coordinate)
    {
        return new Coordinate(Math.Round(coordinate.X, 8), Math.Round(coordinate.Y, 8));
    }

    /// <summary>
    /// Basic cutting of a polygon by another polygon in order to keep the part of the first polygon that is contained within the second.
    /// </summary>
    /// <param name="polygon"></param>
    /// <param name="cutPolygon"></param>
    /// <returns></returns>
    private Geometry IntersectPolygons(Polygon polygon, Polygon cutPolygon)
    {
        string cacheKey = GetCacheKey(polygon, cutPolygon);

        if (memoizationCache.ContainsKey(cacheKey)) // Check if we haven't already encountered the operation (speeds up the program because this is the most frequent operation).
        {
            return memoizationCache[cacheKey]; // Directly get the value (by fetching the result associated to the cache key) instead of computing it.
        }
        
        // If the inputs are invalid, the NetTopologySuite Intersection can throw. The result may
        // also be a collection rather than a single polygon.
        Geometry? geometry = polygon.Intersection(cutPolygon); // The NetTopologySuite `Intersection` method does the cutting.
        // Results with an area of 1e-6 or less, or invalid results, are stored as null so callers
        // skip them. Buffer(0) cleans up the topology of valid results.
        if (geometry.IsValid && geometry.Area > 0.000001)
        {
            geometry = geometry.Buffer(0);
        }
        else
        {
            geometry = null;
        }

        // A null result is cached too, so a degenerate clip is not computed again.
        memoizationCache[cacheKey] = geometry; // Add to cache.

        return geometry;
    }

    /// <summary>
    /// Builds a name for a polygon from its coordinates, used as part of the memoization key of the clipping function.
    /// </summary>
    private string GetPolygonName(Polygon polygon)
    {
        StringBuilder name = new StringBuilder(80);

        foreach (var coordinate in polygon.Coordinates)
        {
            // The numbers are appended with the current culture's formatting, so the keys depend
            // on the culture.
            name.Append("_X=").Append(coordinate.X).Append("_Y=").Append(coordinate.Y);
        }

        return name.ToString();
    }

    /// <summary>
    /// Defines the memoization key of a clipping function, which is a function between two polygons. Makes sure that the memoization unit for the clipping function are polygons, although it can be generally anything.
    /// </summary>
    /// <param name="polygon"></param>
    /// <param name="cutPolygon"></param>
    /// <returns></returns>
    private string GetCacheKey(Polygon polygon, Polygon cutPolygon)
    {
        StringBuilder cacheKey = new StringBuilder();
        cacheKey.Append($"{nameof(IntersectPolygons)}_Polygon{GetPolygonName(polygon)}_CutPolygon{GetPolygonName(cutPolygon)}");
        return cacheKey.ToString();
    }

    /// <summary>
    /// A sanity check. Makes sure that the initial polygon area is the same as the sum of the decomposed surfaces (with a small tolerance).
    /// </summary>
    /// <param name="concreteLayers"></param>
    /// <param name="coordinates"></param>
    /// <exception cref="Exception"></exception>
    private void VerifyAreaSame(List<ConcreteLayer> concreteLayers, List<Coordinate> coordinates)
    {
        Polygon polygon = CreatePolygon(coordinates);

        double areaCoordinates = polygon.Area;
        double areaLayers = concreteLayers.Sum(item => item.GetArea());

        // An absolute tolerance of 1e-4 in squared units of the input, regardless of the section's
        // size.
        if (Math.Abs(areaLayers - areaCoordinates) >= 0.0001)
        {
            throw new Exception($"Area for coordinates and layers are different - ALayers = {areaLayers.ToString("N8")} - ACoordinates = {areaCoordinates.ToString("N8")}");
        }
    }
}
