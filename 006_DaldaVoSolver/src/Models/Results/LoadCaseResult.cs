/*
 * Pairs a load case with its first-order sectional forces. The load case must be non-null. The
 * forces are stored without a null check.
 */
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations;

namespace DaldaVo.Solver.Models.Results
{
    public class LoadCaseResult
    {
        internal LoadCaseResult(LoadCase loadCase, SectionalForcesResults firstOrderSectionalForces)
        {
            LoadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));

            FirstOrderSectionalForces = firstOrderSectionalForces;
        }

        public LoadCase LoadCase { get; }
        public SectionalForcesResults FirstOrderSectionalForces { get; }
    }
}
