/*
 * Holds a section outline as a coordinate list and, on construction, computes its area and
 * centroid from edge-by-edge line integrals over the polygon. Only CCentX and CCentY are exposed;
 * the area and first moments are kept privately. The outline may be given either closed or open.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public class ConcreteSection
{
    public ConcreteSection(List<Coordinate> coordinates)
    {
        Coordinates = coordinates;
        SetSectionProperties();
    }

    public List<Coordinate> Coordinates { get; }

    private double Area1 { get; set; }
    private double AX2 { get; set; }
    private double AY3 { get; set; }
    public double CCentX { get; private set; }
    public double CCentY { get; private set; }

    public double GetYMax()
    {
        return Coordinates.Max(item => item.Y);
    }

    /// <summary>
    /// For each edge the code adds the integrals of y dx, y²/2 dx and −x²/2 dy, giving the signed
    /// area and first moments. Take a unit square listed (0,0),(1,0),(1,1),(0,1): the sums are area
    /// −1, AX2 −0.5 and AY3 −0.5, so the centroid is (0.5, 0.5). Reversing the point order flips
    /// all three signs, so the ratios come out the same.
    /// </summary>
    private void SetSectionProperties()
    {
        var numberOfElements = Coordinates.Count();

        var area1 = 0.0;
        var ax2 = 0.0;
        var ay3 = 0.0;

        var ax32 = 0.0;
        var bx32 = 0.0;
        var ix = 0.0;

        var tol = 0.000000000001;

        for (int j = 0; j < numberOfElements - 1; j++)
        {
            var xi = Coordinates[j].X;
            var xii = Coordinates[j + 1].X;
            var yi = Coordinates[j].Y;
            var yii = Coordinates[j + 1].Y;
            var h = xii - xi;
            var kPlus = yii - yi;

            var сi = yii + yi;

            area1 = area1 + (h * сi / 2);
            ax2 = ax2 + h / 2 * (Math.Pow((yi), 2) + kPlus * (yi + kPlus / 3));
            ay3 = ay3 - kPlus / 2 * (Math.Pow((xi), 2) + h * (xi + h / 3));
            ax32 = ax32 + h * (Math.Pow((yi), 3) / 3 + Math.Pow((kPlus), 3) / 36 + kPlus / 2 * Math.Pow((yi + kPlus / 3), 2));
            bx32 = bx32 - (kPlus) * (Math.Pow((xi), 3) / 3 + Math.Pow((h), 3) / 36 + h / 2 * Math.Pow((xi + h / 3), 2));
            ix = ix - (Math.Pow((xi), 2) * kPlus * (yi + yii) / 4 - Math.Pow((h), 2) * Math.Pow((kPlus), 2) / 72 - h * kPlus * (2 * xi + xii) * (2 * yii + yi) / 18);

        }

        {
            // This adds the closing edge from the last point back to the first. It is skipped when
            // those two points coincide within tol, so a list that repeats its first point is not
            // counted twice. An empty list throws here at index −1.
            int j = numberOfElements - 1;
            var xi = Coordinates[j].X;
            var xii = Coordinates[0].X;
            var yi = Coordinates[j].Y;
            var yii = Coordinates[0].Y;
            var h = xii - xi;
            var kPlus = yii - yi;

            if (Math.Abs(h) + Math.Abs(kPlus) > tol)
            {
                var сi = yii + yi;

                area1 = area1 + (h * сi / 2);
                ax2 = ax2 + h / 2 * (Math.Pow((yi), 2) + kPlus * (yi + kPlus / 3));
                ay3 = ay3 - kPlus / 2 * (Math.Pow((xi), 2) + h * (xi + h / 3));
            }
        }

        Area1 = area1;
        AX2 = ax2;
        AY3 = ay3;
        // A zero area makes both centroid values infinite or NaN.
        CCentX = AY3 / Area1;
        CCentY = AX2 / Area1;
    }

    public string GetStringToULSDesignFunctions_Biax()
    {
        string result = "";

        foreach (Coordinate item in Coordinates)
        {
            // With no == overload on Coordinate, these comparisons are by reference. Only the
            // first instance gets the trailing "\t30", and a value-equal later point is still
            // written on a new row.
            if(item != Coordinates.First()) result += "\n";
            result += $"{item.X * 1000}" + $" \t "+ $"{item.Y * 1000}";

            if (item == Coordinates.First())
            result += $"\t30";
        }

        return result;
    }
}
