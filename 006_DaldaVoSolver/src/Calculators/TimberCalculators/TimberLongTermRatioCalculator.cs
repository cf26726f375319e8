/*
 * Computes a long-term ratio for timber loading. For a given combination, it turns the load-case
 * results into total and long-term sectional forces and hands both to the base ratio calculation.
 * For the whole set of cases, it first builds an unfactored "All Loads" combination.
 */
using DaldaVo.Solver.Models.LoadCombinations.Timber;
using DaldaVo.Solver.Models.Results.Timber;
using DaldaVo.Solver.Models.LoadCases;

namespace DaldaVo.Solver.Calculators.TimberCalculators
{
    internal class TimberLongTermRatioCalculator : LongTermRatioCalculator
    {
        internal TimberLongTermRatioCalculator()
        {
        }

        internal double CalculateLongTermRatio(IEnumerable<TimberLoadCaseResult> loadCaseResults, TimberLoadCombination loadCombination)
        {
            // Total and long-term forces are both derived from the same results and combination,
            // so the base ratio compares like with like.
            var sectionalForces = GenerateSectionalForces(loadCaseResults, loadCombination);
            var longTermSectionalForce = GenerateLongTermSectionalForces(loadCaseResults, loadCombination);

            double ratio = base.CalculateLongTermRatio(sectionalForces, longTermSectionalForce);

            return ratio;
        }

        internal double CalculateLongTermRatioForAllLoads(IEnumerable<TimberLoadCaseResult> loadCaseResults)
        {
            List<TimberLoadCaseWithFactor> timberLoadCaseWithFactors = new List<TimberLoadCaseWithFactor>();

            foreach (TimberLoadCaseResult loadCaseResult in loadCaseResults)
            {
                // Every case enters with factor 1, so the combination is the plain sum of all load
                // cases.
                timberLoadCaseWithFactors.Add(new TimberLoadCaseWithFactor(loadCaseResult.LoadCase, 1));
            }

            // The combination's load duration is derived from all included load cases.
            var loadCombination = new TimberLoadCombination(timberLoadCaseWithFactors, IEnumarableTimberLoadCase.GetLoadDuration(timberLoadCaseWithFactors.Select(item => item.LoadCase)), "All Loads");

            double ratio = this.CalculateLongTermRatio(loadCaseResults, loadCombination);

            return ratio;
        }
    }
}
