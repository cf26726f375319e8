/*
 * Wraps a timber designer for one ULS load combination, computing its utilization once at
 * construction and fetching the design calculations on each call.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Results.LoadCombinationResults.Timber;

public class ULSTimberLoadCombinationResult : ULSLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal ULSTimberLoadCombinationResult(BelveZaer designer, DaldaVo.Library.V6.Models.LoadCombinations.LoadCombination loadCombination, FEAResult? firstOrderResult, FEAResult? secondOrderResult) : base(loadCombination, firstOrderResult, secondOrderResult)
    {
        _designer = designer;
        // A designer without ULS calculations gives a utilization of zero rather than leaving it
        // unset.
        if (!_designer.ULSCalculations.Any())
        {
            Utilization = 0;
        }
        else
        {
            if (_designer.ULSCalculations.Any())
                Utilization = _designer.ULSCalculations.GetUtilization();
        }
    }

    public IEnumerable<ITimberCalculation> GetDesignEquations()
    {
        return _designer.ULSCalculations.GetDesignCalculations();
    }
}
