/*
 * Timber first- and second-order force results. A null second-order part is allowed and means
 * first-order only.
 */
using System;

namespace DaldaVo.Solver.Models.Results.Timber
{
    internal class TimberSecondOrderSectionalForceResults : SecondOrderSectionalForceResults
    {
        internal TimberSecondOrderSectionalForceResults(TimberSectionalForcesResults firstOrderResult, TimberSectionalForcesResults secondOrderResult) : base(firstOrderResult, secondOrderResult)
        {
            FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
            SecondOrderResult = secondOrderResult;
        }

        new public TimberSectionalForcesResults FirstOrderResult { get; }
        new public TimberSectionalForcesResults SecondOrderResult { get; }

        /// <summary>
        /// This hides the base method. It returns the second-order part when present and the
        /// first-order part otherwise, and the choice applies only when called through this type.
        /// </summary>
        new public TimberSectionalForcesResults GetGoverningSectionalForcesResults()
        {
            if (SecondOrderResult != null)
                return SecondOrderResult;

            return FirstOrderResult;
        }
    }
}
