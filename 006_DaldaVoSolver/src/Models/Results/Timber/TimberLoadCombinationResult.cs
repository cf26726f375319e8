/*
 * Timber load-combination result that narrows its inputs to timber combination and force types.
 * The designer is stored without a null check.
 */
using DaldaVo.Solver.Models.LoadCombinations.Timber;
using BelveZa.Timber.Library;

namespace DaldaVo.Solver.Models.Results.Timber
{
    public class TimberLoadCombinationResult : LoadCombinationResult
    {
        internal TimberLoadCombinationResult(BelveZaer designer, TimberLoadCombination loadCombination, TimberSectionalForcesResults sectionalForceResults) : base(loadCombination, sectionalForceResults)
        {
            Designer = designer;
        }

        public BelveZaer Designer { get; }
    }
}
