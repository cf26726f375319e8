/*
 * Result of a single load case. It holds only a first-order FEA result, and SecondOrderResult is
 * never set, so GetDefaultFEAResult yields the first-order result. GetWarning always returns null.
 */
using DaldaVo.Library.Models.LoadCases;

namespace DaldaVo.Library.Models.Results;

public class LoadCaseResult : ICalculationResult
{
    internal LoadCaseResult(LoadCase loadCase, FEAResult firstOrderResult, bool validDeflection)
    {
        LoadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
        FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
        ValidDeflection = validDeflection;
    }

    public LoadCase LoadCase { get; }
    public FEAResult FirstOrderResult { get; }
    public FEAResult SecondOrderResult { get; }

    public bool ValidDeflection { get; }

    public string GetWarning() => null;
}
