/*
 * Wraps a steel designer for one ULS load combination. The utilization is computed once from its
 * ULS calculations, and the design calculations are fetched again on each call.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace DaldaVo.Library.Results.LoadCombinationResults.Steel;

public class ULSSteelLoadCombinationResult : ULSLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal ULSSteelLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination, FEAResult? firstOrderResult, FEAResult? secondOrderResult) : base(loadCombination, firstOrderResult, secondOrderResult)
    {
        _designer = designer;

        // Without ULS calculations the utilization is left unset here.
        if (_designer.ULSCalculations.Any())
            Utilization = _designer.ULSCalculations.GetUtilization();
    }

    public IEnumerable<ISteelCalculation> GetDesignEquations()
    {
        return _designer.ULSCalculations.GetDesignCalculations();
    }
}
