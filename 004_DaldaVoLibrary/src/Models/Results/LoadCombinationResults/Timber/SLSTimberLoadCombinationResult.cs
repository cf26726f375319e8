/*
 * Serviceability result for a timber member. The maximum relative deflection comes from the
 * designer's SLS calculations, or infinity when there are none, and the limit always comes from
 * the load combination. Design equations and warnings are forwarded from the same designer.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Timber;

public class SLSTimberLoadCombinationResult : SLSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal SLSTimberLoadCombinationResult(BelveZaer designer, SLSLoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult)
        : base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;

        // A null designer or a missing or empty calculation set sends execution to the infinity
        // fallback.
        if (designer != null && _designer.SLSCalculations is not null &&
            _designer.SLSCalculations.Any()) //If ULS, designresults are not calculated for SLS
        {
            // The deflection is assigned only when the lookup yields a value.
            if (designer?.SLSCalculations?.GetMaximumRelativeDeflection() is { } max)
            {
                MaximumRelativeDeflection = max;
            }
        }
        else
        {
            MaximumRelativeDeflection = double.PositiveInfinity;
        }

        // The limit is set in every case, including the infinity fallback.
        RelativeDeflectionLimit = loadCombination.DeflectionLimit;
    }

    public IEnumerable<BelveZa.Timber.Library.Models.ITimberCalculation> GetDesignEquations() =>
        _designer.SLSCalculations.GetDesignCalculations();

    public IEnumerable<string> GetCalculationWarnings() => _designer.CalculationWarnings;
}
