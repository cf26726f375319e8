/*
 * Bundles first- and second-order concrete force results with the imperfection and a biaxial
 * stiffness flag. A null second-order part means only first-order forces exist, and
 * GetGoverningSectionalForcesResults picks between the two forms on that basis.
 */
using DaldaVo.Solver.Models.Results;
using System;

namespace DaldaVo.Solver.Models.Results.Concrete
{
    public class ConcreteSecondOrderSectionalForceResults : SecondOrderSectionalForceResults
    {
        internal ConcreteSecondOrderSectionalForceResults(ConcreteSectionalForcesResults firstOrderResult, ConcreteSectionalForcesResults secondOrderResult, Imperfections.Imperfection imperfection, bool biaxialStiffnessIsUsed) : base(firstOrderResult, secondOrderResult)
        {
            // First-order results and the imperfection are required, but the second-order part may
            // be null.
            FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
            SecondOrderResult = secondOrderResult;
            Imperfection = imperfection ?? throw new ArgumentNullException(nameof(imperfection));
            BiaxialStiffnessIsUsed = biaxialStiffnessIsUsed;
        }

        new public ConcreteSectionalForcesResults FirstOrderResult { get; }
        new public ConcreteSectionalForcesResults SecondOrderResult { get; }
        public Imperfections.Imperfection Imperfection { get; }
        public bool BiaxialStiffnessIsUsed { get; }

        /// <summary>
        /// This hides the base method, so a call through a SecondOrderSectionalForceResults
        /// reference runs the base version. When the second-order part exists it governs; otherwise
        /// the first-order part is returned.
        /// </summary>
        new public ConcreteSectionalForcesResults GetGoverningSectionalForcesResults()
        {
            if (SecondOrderResult != null)
                return SecondOrderResult;

            return FirstOrderResult;
        }
    }
}
