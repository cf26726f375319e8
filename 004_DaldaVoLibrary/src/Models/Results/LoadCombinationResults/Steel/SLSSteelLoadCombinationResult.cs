/*
 * Serviceability result for a steel member under one SLS combination. It reports the maximum
 * relative deflection against the combination's deflection limit, and uses infinity when the
 * designer has no SLS calculations.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;

public class SLSSteelLoadCombinationResult : SLSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal SLSSteelLoadCombinationResult(BelveZaer designer, SLSLoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult)
        : base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;
        if (designer != null && _designer.SLSCalculations is not null &&
            _designer.SLSCalculations.Any()) //If ULS, designresults are not calculated for SLS
        {
            // The maximum is assigned only when the lookup yields a value.
            if (designer?.SLSCalculations?.GetMaximumRelativeDeflection() is { } max)
            {
                MaximumRelativeDeflection = max;
            }
        }
        else
        {
            // The fallback also covers a null designer or a null calculation set, so the
            // deflection reads as unbounded rather than zero.
            MaximumRelativeDeflection = double.PositiveInfinity;
        }

        // Unlike the concrete version, the limit is copied even when no calculations exist.
        RelativeDeflectionLimit = loadCombination.DeflectionLimit;
    }

    public IEnumerable<BelveZa.Steel.Library.Models.Interfaces.ISteelCalculation> GetDesignEquations() =>
        _designer.SLSCalculations.GetDesignCalculations();
}
