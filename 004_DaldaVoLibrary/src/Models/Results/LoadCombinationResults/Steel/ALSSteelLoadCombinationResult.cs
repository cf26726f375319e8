/*
 * Wraps the accidental-limit-state result for a steel member, passing true for the deflection
 * flag. Utilization and design equations come from the designer's ALS calculations.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;

public class ALSSteelLoadCombinationResult : ALSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal ALSSteelLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult)
        : base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;
        // Utilization is set only when ALS calculations exist. Otherwise this constructor leaves
        // it unassigned.
        if (_designer.ALSCalculations.Any()) Utilization = _designer.ALSCalculations.GetUtilization();
    }

    public IEnumerable<BelveZa.Steel.Library.Models.Interfaces.ISteelCalculation> GetDesignEquations() =>
        _designer.ALSCalculations.GetDesignCalculations();
}
