/*
 * Holds a required first-order result and an optional second-order result. It exposes whichever
 * governs.
 */
namespace DaldaVo.Solver.Models.Results
{
    public class SecondOrderSectionalForceResults : ISecondOrderSectionalForceResults
    {
        internal SecondOrderSectionalForceResults(SectionalForcesResults firstOrderResult, SectionalForcesResults secondOrderResult)
        {
            FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
            // Null is accepted here. GetGoverningSectionalForcesResults then returns
            // FirstOrderResult instead.
            SecondOrderResult = secondOrderResult;
        }

        public SectionalForcesResults FirstOrderResult { get; }
        public SectionalForcesResults SecondOrderResult { get; }

        /// <summary>
        /// The second-order result wins whenever it is non-null.
        /// </summary>
        public SectionalForcesResults GetGoverningSectionalForcesResults()
        {
            if (SecondOrderResult is not null)
                return SecondOrderResult;

            return FirstOrderResult;
        }
    }
}
