/*
 * Provides helpers on layer lists that number the layers by depth, split them at given depths and
 * format them as tab-separated text. Depths come from SetValues, which must run again whenever
 * layers are added or split, because DivideLayerAtH and ConvertToConcreteLayers depend on h1 and
 * h2 being current.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

internal static class ConcreteLayerExtensions
{

    /// <summary>
    /// This walks the layers from the highest top y downward and gives each one cumulative depths.
    /// For example, depths 0.1 and 0.2 become (h1, h2) = (0, 0.1) and (0.1, 0.3). It changes the
    /// shared layer objects, not the ordered copy.
    /// </summary>
    internal static void SetValues(this List<ConcreteLayer> concreteLayers)
    {
        var totH = 0.0;
        var totH2 = 0.0;

        foreach (var item in OrderLayersDescending(concreteLayers))
        {
            totH2 += item.LayerDepth;
            item.h1 = totH;
            item.h2 = totH2;
            totH += item.LayerDepth;
        }
    }

    /// <summary>
    /// Each layer becomes one tab-separated row: depth and both widths multiplied by 1000, two
    /// fixed zeros and a fixed 30, with rows joined by newlines. gammaC does not appear in the
    /// output.
    /// </summary>
    internal static string GetStringToULSDesignFunctions(this List<ConcreteLayer> concreteLayers,
                                                         double gammaC)
    {
        string result = "";

        foreach (ConcreteLayer item in concreteLayers)
        {
            if (item != concreteLayers.First()) result += "\n";

            result += $"{item.LayerDepth * 1000}" +
                   $" \t " +
                   $"{item.BTop * 1000}" +
                   $" \t" +
                   $"{item.BBottom * 1000}" +
                   $" \t" +
                   $"0" +
                   $" \t" +
                   $"0" +
                   $" \t" +
                   $"30";
        }

        return result;
    }

    internal static List<ConcreteLayer> ConvertToConcreteLayers(this IEnumerable<ConcreteLayer> Layers,
        IStressStrainRelations stressStrainRelations)
    {
        List<double> xValuesCalculated = stressStrainRelations.GetXValuesWhereStressDistributionChangesFormula();

        return Layers.ConvertToConcreteLayers(xValuesCalculated);
    }

    /// <summary>
    /// The input sequence is copied, so its own membership is not changed.
    /// </summary>
    internal static List<ConcreteLayer> ConvertToConcreteLayers(this IEnumerable<ConcreteLayer> Layers,
        List<double> xValues)
    {
        var concreteLayers = new List<ConcreteLayer>();
        concreteLayers.AddRange(Layers);

        foreach (double x in xValues)
        {
            // An x equal to a layer boundary, or outside the stack, matches no layer and causes no
            // split.
            ConcreteLayer? concreteLayer = concreteLayers.Find(item => item.h1 < x && item.h2 > x);
            if (concreteLayer != null)
            {
                concreteLayers.Remove(concreteLayer);
                concreteLayers.AddRange(concreteLayer.DivideLayerAtH(x));
            }
            // This renumbers after every split so that the next x is compared against the depths
            // of the new halves, which start at zero.
            concreteLayers.SetValues();
        }

        return concreteLayers.OrderLayersDescending();
    }

    private static List<ConcreteLayer> OrderLayersDescending(this IEnumerable<ConcreteLayer> concreteLayers)
        => concreteLayers.OrderByDescending(item => (item.TopLeftCoordinate.Y)).ToList();

    /// <summary>
    /// Each layer adds six points: the closed outline top-left, top-right, bottom-right,
    /// bottom-left, top-left, and then bottom-left again. Points are written one per line under an
    /// "x \t y" header.
    /// </summary>
    internal static string GetCoordinatesStringToStringForExcel(this IEnumerable<ConcreteLayer> Layers)
    {
        var concreteLayerCoordinates = new List<Coordinate>();

        foreach (ConcreteLayer item in Layers)
        {
            concreteLayerCoordinates.Add(item.TopLeftCoordinate);
            concreteLayerCoordinates.Add(item.TopRightCoordinate);
            concreteLayerCoordinates.Add(item.BottomRightCoordinate);
            concreteLayerCoordinates.Add(item.BottomLeftCoordinate);
            concreteLayerCoordinates.Add(item.TopLeftCoordinate);
            concreteLayerCoordinates.Add(item.BottomLeftCoordinate);
        }

        var result = "x \t y \n";

        foreach (Coordinate concreteLayerCoordinate in concreteLayerCoordinates)
        {
            result += $"{concreteLayerCoordinate.X} \t {concreteLayerCoordinate.Y} \n";
        }

        return result;
    }
}
