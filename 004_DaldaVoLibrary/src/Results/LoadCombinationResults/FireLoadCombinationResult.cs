/*
 * Holds the result of one fire load combination, built by library code from its combination, a
 * first-order FEA result and an optional second-order one, and exposes a utilization that only
 * this class or a derived class can set.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;

namespace DaldaVo.Library.Results.LoadCombinationResults
{
    public class FireLoadCombinationResult : LoadCombinationResult
    {
        private double _utilization;

        internal FireLoadCombinationResult(LoadCombination loadCombination, 
                                            FEAResult firstOrderResult, 
                                            FEAResult? secondOrderResult) 
            : base(loadCombination, firstOrderResult, secondOrderResult)
        {
        }

        public double Utilization
        {
            get
            {
                // Without a second-order result, utilization reads as positive infinity, whatever
                // value was stored.
                if (this.SecondOrderResult == null)
                    return double.PositiveInfinity;

                return _utilization;
            }
            protected set
            {
                _utilization = value;
            }
        }
    }
}
