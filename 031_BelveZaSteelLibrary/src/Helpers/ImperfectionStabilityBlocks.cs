using BelveZa.Library.Models;
using BelveZa.Library.Models.Equations;
using BelveZa.Library.Services;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.Helpers;

/// <summary>
/// Builds the <see cref="EquationBlock"/> list for an in-plane imperfection
/// amplitude. The list is empty when no amplitude is given.
/// </summary>
public static class ImperfectionStabilityBlocks
{
    /// <summary>
    /// Only the unit service is required. A null amplitude gives an empty list, and a null load
    /// combination passes a null name.
    /// </summary>
    public static IReadOnlyList<EquationBlock> Build(
        IImperfectionAmplitude inPlane,
        LoadCombination? loadCombination,
        IUnitService unitService,
        string? criticalElementEUGLI = null,
        string? criticalCrossSectionX = null)
    {
        if (unitService is null) throw new ArgumentNullException(nameof(unitService));

        // Capacity 1 because at most one block is added.
        var result = new List<EquationBlock>(1);

        if (inPlane is not null) result.Add(inPlane.GetEquationBlock(unitService, criticalElementEUGLI, criticalCrossSectionX, loadCombination?.Name));

        return result;
    }
}
