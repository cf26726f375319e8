/*
 * Ultimate-limit-state result for a steel member. Utilization and design equations are taken from
 * the designer's ULS calculations.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;

public class ULSSteelLoadCombinationResult : ULSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal ULSSteelLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult)
        : base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;
        // An empty ULS calculation set skips the assignment, leaving Utilization unset by this
        // constructor.
        if (_designer.ULSCalculations.Any()) Utilization = _designer.ULSCalculations.GetUtilization();
    }

    public IEnumerable<BelveZa.Steel.Library.Models.Interfaces.ISteelCalculation> GetDesignEquations() =>
        _designer.ULSCalculations.GetDesignCalculations();
}
