/*
 * Holds the serviceability result of one load combination: the largest relative deflection and an
 * optional limit that may be null, both settable only during object initialization.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;

namespace DaldaVo.Library.Results.LoadCombinationResults
{
    public class SLSLoadCombinationResult : LoadCombinationResult
    {
        internal SLSLoadCombinationResult(LoadCombination loadCombination, 
                                            FEAResult firstOrderResult, 
                                            FEAResult? secondOrderResult) 
            : base(loadCombination, firstOrderResult, secondOrderResult)
        {
        }

        public double MaximumRelativeDeflection { get; init; }

        public double? RelativeDeflectionLimit { get; init; }
    }
}
