/*
 * Wraps a steel designer for one SLS load combination, taking the maximum relative deflection from
 * its SLS calculations and the limit from the combination.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace DaldaVo.Library.Results.LoadCombinationResults.Steel;

public class SLSSteelLoadCombinationResult : SLSLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal SLSSteelLoadCombinationResult(BelveZaer designer, SLSLoadCombination loadCombination, FEAResult? firstOrderResult, FEAResult? secondOrderResult) : base(loadCombination, firstOrderResult, secondOrderResult)
    {
        _designer = designer;

        // With no designer or no SLS calculations the deflection is set to positive infinity; when
        // calculations exist but give no value, the property is left unset here.
        if (designer != null && designer.SLSCalculations.Any())
        {
            var deflection = designer?.SLSCalculations?.GetMaximumRelativeDeflection();
            if (deflection.HasValue)
                MaximumRelativeDeflection = designer.SLSCalculations.GetMaximumRelativeDeflection().Value;
        }
        else
        {
            MaximumRelativeDeflection = double.PositiveInfinity;
        }

        RelativeDeflectionLimit = loadCombination.DeflectionLimit;
    }

    public IEnumerable<ISteelCalculation> GetDesignEquations()
    {
        return _designer.SLSCalculations.GetDesignCalculations();
    }
}
