/*
 * Extension helpers for lists of bars. One builds rotated copies of the bars. The other two write
 * bars as tab-separated text with one line per bar, with lengths multiplied by 1000 and stiffness
 * and strength divided by 1e6.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Reinforcement;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public static class LongitudinalReinforcementExtensions
{
    internal static List<LongitudinalReinforcement> RotateAroundCenter(this List<LongitudinalReinforcement> rebars, double rotation, double centerX, double centerY, double yMax)
    {
        var newLongitudinalReinforcements = new List<LongitudinalReinforcement>();
        // Rotated coordinates are matched back to bars by index, so the returned list keeps the
        // input order.
        var rotatedCoordinates = GeometryService.RotateAroundCenter(rebars.Select(item => item.Coordinate).ToList(), rotation, centerX, centerY);
        for (int i = 0; i < rebars.Count; i++)
        {
            // Each copy is given the same stress-strain relation object as the original, and its
            // Depth is recomputed against the new yMax.
            var rot = new LongitudinalReinforcement(rotatedCoordinates[i], rebars[i].Diameter, rebars[i].ReinforcementYieldStiffness, rebars[i].ReinforcementYieldStrength, yMax, rebars[i].UseInCompression, rebars[i].StressStrainRelations);
            // This stores the input's current Coordinate, so rotating an already rotated list
            // records the intermediate position.
            rot.UnRotatedCoordinate = rebars[i].Coordinate;
            newLongitudinalReinforcements.Add(rot);
        }
        return newLongitudinalReinforcements;
    }

    /// <summary>
    /// Yields Biax commands such as
    /// <br/>
    /// "-200  -224  -219  -224 1 27.1 200000 0 551 200000 551 200000 551"
    /// </summary>
    public static string GetStringToULSDesignFunctions_Biax(this List<LongitudinalReinforcement> longitudinalReinforcements)
    {
        string returnString = "";
        foreach (var item in longitudinalReinforcements)
        {
            // A newline goes before every bar except the list's first element, compared by
            // reference. An empty list yields an empty string.
            if (item != longitudinalReinforcements.First())
                returnString += "\n";
            // Each line writes the X and Y pair twice, then 1, the diameter, Es, 0 and fys.
            returnString += $"{item.Coordinate.X * 1000}" +
                $" \t " +
                $"{item.Coordinate.Y * 1000}" +
                $"  \t" +
                $"{item.Coordinate.X * 1000}" +
                $" \t " +
                $"{item.Coordinate.Y * 1000}" +
                $"  \t" +
                $"1  \t" +
                $"{item.Diameter * 1000}" +
                $"  \t" +
                $"{item.ReinforcementYieldStiffness / 1e6}" +
                $"  \t" +
                $"0  \t" +
                $"{item.ReinforcementYieldStrength / 1e6}";
        }
        return returnString;
    }

    internal static string GetStringToULSDesignFunctions(this IEnumerable<LongitudinalReinforcement> reinforcementLayer, double gammaS)
    {
        string returnString = "";
        foreach (var item in reinforcementLayer)
        {
            if (item != reinforcementLayer.First())
                returnString += "\n";
            // Here each row is depth, diameter, 1, Es, the fixed value 25, and the strength
            // multiplied by gammaS.
            returnString += $"{item.Depth * 1000} \t {item.Diameter * 1000} \t" +
                $"1 \t" +
                $"{item.ReinforcementYieldStiffness / 1e6} \t\t{25} \t" +
                $"{item.ReinforcementYieldStrength / 1e6 * gammaS}";
        }
        return returnString;
    }
}
