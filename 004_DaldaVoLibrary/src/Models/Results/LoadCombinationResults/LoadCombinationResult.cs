using DaldaVo.Library.Models.LoadCombinations;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults;

/// <summary>
/// Shared base for all combination results; the load combination and first-order result are
/// required, the second-order one is optional.
/// </summary>
public abstract class LoadCombinationResult : ICalculationResult
{
    protected LoadCombinationResult(LoadCombination loadCombination, FEAResult firstOrderResult, FEAResult? secondOrderResult, bool validDeflection)
    {
        LoadCombination = loadCombination ?? throw new ArgumentNullException(nameof(loadCombination));
        FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
        // Null when no second-order analysis was run.
        SecondOrderResult = secondOrderResult;
        ValidDeflection = validDeflection;
    }

    /// <summary>
    /// The load combination.
    /// </summary>
    public LoadCombination LoadCombination { get; }

    /// <summary>
    /// The first order result.
    /// </summary>
    public FEAResult FirstOrderResult { get; }

    /// <summary>
    /// The second order result.
    /// </summary>
    public FEAResult? SecondOrderResult { get; }

    /// <summary>
    /// Whether the deflection from the second order result is valid compared the first order result.
    /// </summary>
    public bool ValidDeflection { get; }

    /// <summary>
    /// The base gives no warning; derived results may override this.
    /// </summary>
    public virtual string? GetWarning()
    {
        return null;
    }
}
