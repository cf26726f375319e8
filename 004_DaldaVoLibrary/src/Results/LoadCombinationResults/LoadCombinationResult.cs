/*
 * Base for every load combination result: it holds the combination with its first and second order
 * analysis results and reports a missing second order result as an instability warning.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;

namespace DaldaVo.Library.Results.LoadCombinationResults;

public abstract class LoadCombinationResult : ICalculationResult
{
    protected LoadCombinationResult(LoadCombination loadCombination, FEAResult? firstOrderResult, FEAResult? secondOrderResult)
    {
        LoadCombination = loadCombination ?? throw new ArgumentNullException(nameof(loadCombination));
        // Though the type is nullable, the first order result is required and null throws; only
        // the second order result may be missing.
        FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
        SecondOrderResult = secondOrderResult;
    }

    public LoadCombination LoadCombination { get; }
    public FEAResult? FirstOrderResult { get; }
    public FEAResult? SecondOrderResult { get; }

    public string? GetWarning()
    {
        if (SecondOrderResult == null)
            return $"The model is unstable in load combination '{LoadCombination.Name}' due to second order effects. Therefore only the first order results are available.";

        return null;
    }
}
