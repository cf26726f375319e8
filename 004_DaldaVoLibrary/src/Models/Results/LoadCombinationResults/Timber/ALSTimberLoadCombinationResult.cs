/*
 * Timber ALS result that takes its utilization from the designer's ALS calculations at
 * construction. Design equations and warnings are passed straight through from the same designer.
 */
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Timber;

public class ALSTimberLoadCombinationResult : ALSLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal ALSTimberLoadCombinationResult(BelveZaer designer, LoadCombinations.LoadCombination loadCombination,
            FEAResult firstOrderResult, FEAResult? secondOrderResult) :
        base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;

        // With no ALS calculations, the utilization is set to 0 instead of being computed, so an
        // empty check set reads as zero use rather than NaN.
        if (!_designer.ALSCalculations.Any())
        {
            Utilization = 0;
        }
        else
        {
            if (_designer.ALSCalculations.Any())
                Utilization = _designer.ALSCalculations.GetUtilization();
        }
    }

    public IEnumerable<ITimberCalculation> GetDesignEquations()
    {
        return _designer.ALSCalculations.GetDesignCalculations();
    }

    public IEnumerable<string?> GetCalculationWarnings()
    {
        return _designer.CalculationWarnings;
    }
}
