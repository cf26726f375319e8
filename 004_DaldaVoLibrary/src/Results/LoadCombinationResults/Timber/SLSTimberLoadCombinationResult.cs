/*
 * Wraps a timber designer for one SLS load combination, storing its maximum relative deflection
 * and the combination's deflection limit for the timber summary step.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Results.LoadCombinationResults.Timber;

public class SLSTimberLoadCombinationResult : SLSLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal SLSTimberLoadCombinationResult(BelveZaer designer, SLSLoadCombination loadCombination, FEAResult? firstOrderResult, FEAResult? secondOrderResult) : base(loadCombination, firstOrderResult, secondOrderResult)
    {
        _designer = designer;

        if (designer != null && designer.SLSCalculations.Any())
        {
            var deflection = designer?.SLSCalculations?.GetMaximumRelativeDeflection();
            if (deflection.HasValue)
            {
                MaximumRelativeDeflection = deflection.Value;
            }
        }
        else
        {
            // Positive infinity stands for no designer or no SLS calculations; in the timber
            // summary it never replaces a stored entry for its limit, because it is never smaller.
            MaximumRelativeDeflection = double.PositiveInfinity;
        }

        RelativeDeflectionLimit = loadCombination.DeflectionLimit;
    }

    public IEnumerable<ITimberCalculation> GetDesignEquations()
    {
        return _designer.SLSCalculations.GetDesignCalculations();
    }
}
