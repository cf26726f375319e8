/*
 * Holds the first-order sectional forces and, when present, the second-order ones, and picks the
 * governing set. One constructor copies both results from another
 * ISecondOrderSectionalForceResults. The other takes only a first-order result and leaves
 * SecondOrderResult null.
 */
namespace DaldaVo.Solver.Models.Results
{
    public class AllLoadsResults : ISecondOrderSectionalForceResults
    {
        internal AllLoadsResults(ISecondOrderSectionalForceResults secondOrderSectionalForceResults)
        {
            // A null source is rejected here because both of its properties are read right away.
            if (secondOrderSectionalForceResults is null)
                throw new ArgumentNullException(nameof(secondOrderSectionalForceResults));

            FirstOrderResult = secondOrderSectionalForceResults.FirstOrderResult;
            SecondOrderResult = secondOrderSectionalForceResults.SecondOrderResult;
        }

        internal AllLoadsResults(SectionalForcesResults firstOrderResult)
        {
            FirstOrderResult = firstOrderResult;
        }

        public SectionalForcesResults FirstOrderResult { get; }
        public SectionalForcesResults SecondOrderResult { get; }

        /// <summary>
        /// Returns SecondOrderResult when it is set and otherwise falls back to FirstOrderResult.
        /// </summary>
        public SectionalForcesResults GetGoverningSectionalForcesResults()
        {
            if (SecondOrderResult is not null)
                return SecondOrderResult;

            return FirstOrderResult;
        }
    }
}
