/*
 * Produces points for plotting a stress distribution over a neutral-axis depth. It takes an even
 * sample, adds extra points at every position where the distribution changes formula, and returns
 * all points sorted by X.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.DesktopUI.Library.Extensions
{
    internal static class IStressStrainRelationsExtension
    {
        internal static IEnumerable<(double X, double Y)> GetStressDistributionRelation(
            this IStressStrainRelations stressStrain, double neutralAxisDepth)
        {
            var results = new List<(double X, double Y)>();

            // A depth of 120 gives an increment of 2 and samples at 0, 2, ..., 120.
            double count = 60;
            double increment = neutralAxisDepth / count;
            for (double i = 0; i <= neutralAxisDepth; i += increment)
            {
                results.Add((i, stressStrain.GetStressDistribution(i)));
                // A zero depth makes the increment 0; breaking after the first add keeps a single
                // point at 0 instead of looping forever. A negative depth adds no samples.
                if (increment == 0)
                    break;
            }

            var XChanges = stressStrain.GetXValuesWhereStressDistributionChangesFormula();
            // Three points share each change position (before, at and after), so a jump plots as a
            // vertical segment.
            foreach (var x in XChanges)
            {
                results.Add((x, stressStrain.GetStressDistributionBefore(x)));
                results.Add((x, stressStrain.GetStressDistribution(x)));
                results.Add((x, stressStrain.GetStressDistributionAfter(x)));
            }

            // OrderBy is stable, so points with equal X keep their insertion order: samples first,
            // then before, at and after.
            return results.OrderBy(item => item.X);
        }
    }
}
