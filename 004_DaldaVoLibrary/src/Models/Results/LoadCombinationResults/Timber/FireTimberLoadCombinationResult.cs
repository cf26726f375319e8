/*
 * Timber fire result that takes its utilization from the designer's fire calculations at
 * construction. Design equations and warnings are passed through from the same designer.
 */
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Timber;

public class FireTimberLoadCombinationResult : FireLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal FireTimberLoadCombinationResult(BelveZaer designer, LoadCombinations.LoadCombination loadCombination,
            FEAResult firstOrderResult, FEAResult? secondOrderResult) :
        base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;

        // Without a reduced cross-section, the utilization is NaN, which FireSummery.IsOkay
        // rejects. With a section but no fire calculations, it keeps the default 0.
        if (_designer.ReducedTimberSectionCalculator.ReducedTimberSection is null)
        {
            Utilization = double.NaN;
        }
        else
        {
            if (_designer.FireCalculations.Any())
                Utilization = _designer.FireCalculations.GetUtilization();
        }
    }

    public IEnumerable<ITimberCalculation> GetDesignEquations()
    {
        return _designer.FireCalculations.GetDesignCalculations();
    }

    public IEnumerable<string?> GetCalculationWarnings()
    {
        return _designer.CalculationWarnings;
    }
}
