/*
 * Shared contract for analysis results. GetDefaultFEAResult prefers the second-order result and
 * falls back to the first-order one when it is null.
 */
namespace DaldaVo.Library.Models.Results;

public interface ICalculationResult
{
    FEAResult FirstOrderResult { get; }
    FEAResult SecondOrderResult { get; }
    bool ValidDeflection { get; }

    string GetWarning();

    FEAResult GetDefaultFEAResult()
    {
        if (SecondOrderResult is not null)
            return SecondOrderResult;

        return FirstOrderResult;
    }
}
