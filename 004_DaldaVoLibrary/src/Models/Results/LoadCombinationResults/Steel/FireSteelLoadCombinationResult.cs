/*
 * Fire-design result for a steel member. Utilization is taken from the designer's fire
 * calculations, and the designer also supplies critical temperature, section fire properties and
 * fire deflection values.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;

public class FireSteelLoadCombinationResult : FireLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal FireSteelLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult)
        : base(loadCombination, firstOrderResult, secondOrderResult, true)
    {
        _designer = designer;
        // When the fire calculations are empty, Utilization is not assigned here.
        if (_designer.FireCalculations.Any()) Utilization = _designer.FireCalculations.GetUtilization();
    }

    public IEnumerable<BelveZa.Steel.Library.Models.Interfaces.ISteelCalculation> GetDesignEquations() =>
        _designer.FireCalculations.GetDesignCalculations();

    /// <summary>
    /// Returns the lowest critical temperature among the designer's entries.
    /// </summary>
    public double? GetCriticalSteelTemperature() => _designer.CriticalSteelTemperatures.Min(item => item.CriticalSteelTemperatrue);

    /// <summary>
    /// Takes the first section entry, so at least one must exist or First throws.
    /// </summary>
    public SectionFireProperties GetSectionFireProperties() => _designer.SectionFireProperties.First();

    public (double mintUs, double maxUs) GetFireDeflection()
    {
        var items = _designer.FireDeflectionChecks;
        var maxDelta = items.Max(item => item.U);
        var minRelDeflection = items.Min(item => item.RelativeDeflection);
        // The smallest relative deflection is returned first and the largest U second, so the
        // order follows this tuple, not the element names.
        return (minRelDeflection, maxDelta);
    }
}
