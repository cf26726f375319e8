/*
 * Steel load-combination result that adds the designer to the combination and its forces. Unlike
 * the steel all-loads results, a null designer is stored as is.
 */
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.Results;
using BelveZa.Steel.Library.Models;

namespace DaldaVo.Solver.Models.Results.Steel
{
    public class SteelLoadCombinationResult : LoadCombinationResult
    {
        internal SteelLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination, SectionalForcesResults sectionalForceResults) : base(loadCombination, sectionalForceResults)
        {
            Designer = designer;
        }

        public BelveZaer Designer { get; }
    }
}
