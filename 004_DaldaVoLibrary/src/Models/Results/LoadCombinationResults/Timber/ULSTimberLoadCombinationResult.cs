/*
 * Ultimate-limit-state result for a timber member. Utilization is read from the designer's ULS
 * calculations, and design equations and warnings are forwarded on request.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Timber;

public class ULSTimberLoadCombinationResult : ULSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal ULSTimberLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult)
        : base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;
        // Unlike the steel version, an empty calculation set sets utilization explicitly to 0
        // instead of leaving it unassigned.
        if (_designer.ULSCalculations.Any())
        {
            if (_designer.ULSCalculations.Any()) 
                Utilization = _designer.ULSCalculations.GetUtilization();
        }
        else
            Utilization = 0;
    }

    public IEnumerable<BelveZa.Timber.Library.Models.ITimberCalculation> GetDesignEquations() =>
        _designer.ULSCalculations.GetDesignCalculations();

    public IEnumerable<string> GetCalculationWarnings() => _designer.CalculationWarnings;
}
