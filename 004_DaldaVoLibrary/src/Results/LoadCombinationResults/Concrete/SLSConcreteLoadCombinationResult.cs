/*
 * Builds the serviceability result for one load combination from the designer's SLS calculations,
 * doing all of its work in the constructor. Each of the three checks (relative deflection, crack
 * width, and relative stress in reinforcement) runs only if the load combination enables it.
 * Values are read once into get-only properties, while GetDesignEquations queries the designer
 * again on each call.
 */
using DaldaVo.Library.V6.Enums;
using DaldaVo.Library.V6.Models;
using DaldaVo.Library.V6.Models.LoadCombinations;
using DaldaVo.Library.V6.Models.MaterialResults;
using DaldaVo.Library.V6.Models.Materials;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Library.Results.LoadCombinationResults.Concrete;

public class SLSConcreteLoadCombinationResult : SLSLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal SLSConcreteLoadCombinationResult(BelveZaer designer, SLSLoadCombination loadCombination, 
        FEAResult firstOrderResult, FEAResult secondOrderResult) : base(loadCombination, firstOrderResult, 
        secondOrderResult)
    {
        // The designer is stored before the checks because every branch reads it. A null designer
        // throws ArgumentNullException.
        _designer = designer ?? throw new ArgumentNullException(nameof(designer));

        // With no SLS calculations, the value becomes positive infinity, which is greater than any
        // finite limit, and the limit stays unset.
        if (loadCombination.DeflectionCheck)
        {
            if (_designer.SLSCalculations is not null && _designer.SLSCalculations!.Any())
            {
                RelativeDeflectionLimit = loadCombination.DeflectionLimit;

                // If the designer yields null here, the limit is still set but the value keeps its
                // default.
                if (designer?.SLSCalculations?.GetMaximumRelativeDeflection() is { } 
                    maximumDeflections)
                {
                    MaximumRelativeDeflection = maximumDeflections;
                }
            }
            else
            {
                MaximumRelativeDeflection = double.PositiveInfinity;
            }
        }
        

        // Same pattern as deflection. When the check is off, CrackWidth stays 0 and
        // CrackWidthLimit stays null.
        if (loadCombination.CrackWidthCheck)
        {
            if (_designer.SLSCalculations != null && _designer.SLSCalculations.Any())
            {
                CrackWidthLimit = loadCombination.CrackWidthLimit;
                
                if (designer?.SLSCalculations?.GetMaxCrackWidth() is { } maxCrackWidth)
                {
                    CrackWidth = maxCrackWidth;
                }
            }
            else
            {
                CrackWidth = double.PositiveInfinity;
            }
        }
        

        // Same pattern again, for relative stress in the reinforcement.
        if (loadCombination.RelativeStressCheck)
        {
            if (_designer.SLSCalculations != null && _designer.SLSCalculations.Any())
            {
                RelativeStressLimit = loadCombination.RelativeStressLimit;

                if (_designer.SLSCalculations.GetMaxRelativeStressInReinforcement() is { } 
                    maxRelativeStress)
                {
                    RelativeStress = maxRelativeStress;
                }
            }
            else
            {
                RelativeStress = double.PositiveInfinity;
            }
        }

    }

    public double CrackWidth { get; }

    public double? CrackWidthLimit { get; }

    public double RelativeStress { get; }

    public double? RelativeStressLimit { get; }

    public IEnumerable<IConcreteCalculation> GetDesignEquations() => _designer.SLSCalculations!.GetDesignCalculations();
}
