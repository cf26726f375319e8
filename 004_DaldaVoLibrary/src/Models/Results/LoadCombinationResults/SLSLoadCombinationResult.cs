/*
 * Load combination result for SLS carrying the maximum relative deflection and an optional limit,
 * both set by object initializer. GetResultSummeries skips any entry whose limit is null.
 */
using DaldaVo.Library.Models.LoadCombinations;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults;

public class SLSLoadCombinationResult : LoadCombinationResult
{
    internal SLSLoadCombinationResult(LoadCombination loadCombination, FEAResult firstOrderResult, FEAResult? secondOrderResult, bool validDeflection)
        : base(loadCombination, firstOrderResult, secondOrderResult, validDeflection)
    {
    }

    public double MaximumRelativeDeflection { get; init; }
    public double? RelativeDeflectionLimit { get; init; }
}
