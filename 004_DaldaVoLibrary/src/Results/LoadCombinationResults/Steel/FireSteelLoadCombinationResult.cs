/*
 * Wraps a steel designer for one fire load combination, setting the utilization at construction
 * and reading the critical temperature, section fire properties and fire deflections from the
 * designer on demand.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using DaldaVo.Library.V6.Models.LoadCombinations;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;

namespace DaldaVo.Library.Results.LoadCombinationResults.Steel;

public class FireSteelLoadCombinationResult : FireLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal FireSteelLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination, FEAResult? firstOrderResult, FEAResult? secondOrderResult) : base(loadCombination,firstOrderResult, secondOrderResult)
    {
        _designer = designer;

        // With no fire calculations the utilization is left unset here.
        if (_designer.FireCalculations.Any())
            Utilization = _designer.FireCalculations.GetUtilization();
    }

    public IEnumerable<ISteelCalculation> GetDesignEquations()
    {
        return _designer.FireCalculations.GetDesignCalculations();
    }

    public double? GetCriticalSteelTemperature()
    {
        // Takes the lowest critical steel temperature over the designer's entries.
        var result = _designer.CriticalSteelTemperatures.Min(item => item.CriticalSteelTemperatrue);

        return result;
    }

    public SectionFireProperties GetSectionFireProperties()
    {
        // First throws InvalidOperationException when the designer has no section fire properties.
        var sectionFireProperties = _designer.SectionFireProperties.First();

        return sectionFireProperties;
    }

    public (double MinimumRelativeDeflection, double MaximumRelativeDeflection) GetFireDeflection()
    {
        var deflectionChecks = _designer.FireDeflectionChecks;
        // The maximum is taken over U and the minimum over RelativeDeflection, each across all
        // fire deflection checks.
        var max =deflectionChecks.Max(item => item.U);
        var min = deflectionChecks.Min(item => item.RelativeDeflection);
        return (min,max);
    }
}
