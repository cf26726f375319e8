using DaldaVo.Solver.Models.LoadCombinations;

namespace DaldaVo.Solver.Models.Results
{
    /// <summary>
    /// Holds one load combination with its first-order sectional forces and, when available, its
    /// second-order forces. Name just forwards to LoadCombination.Name.
    /// </summary>
    public class LoadCombinationResult
    {
        /// <summary>
        /// Both arguments must be non-null. The second-order part is copied as it is and may itself
        /// be null.
        /// </summary>
        internal LoadCombinationResult(LoadCombination loadCombination, SecondOrderSectionalForceResults secondOrderSectionalForceResults)
        {
            LoadCombination = loadCombination ?? throw new ArgumentNullException(nameof(loadCombination));

            if (secondOrderSectionalForceResults is null)
                throw new ArgumentNullException(nameof(secondOrderSectionalForceResults));

            FirstOrderSectionalForces = secondOrderSectionalForceResults.FirstOrderResult;
            SecondOrderSectionalForces = secondOrderSectionalForceResults.SecondOrderResult;
        }

        /// <summary>
        /// Builds a first-order-only result. SecondOrderSectionalForces is explicitly null, so
        /// readers must check it before use.
        /// </summary>
        internal LoadCombinationResult(LoadCombination loadCombination, SectionalForcesResults sectionalForceResults)
        {
            LoadCombination = loadCombination ?? throw new ArgumentNullException(nameof(loadCombination));

            if (sectionalForceResults is null)
                throw new ArgumentNullException(nameof(sectionalForceResults));

            FirstOrderSectionalForces = sectionalForceResults;
            SecondOrderSectionalForces = null;
        }

        /// <summary>
        /// Reads through LoadCombination, which the constructors guarantee is non-null.
        /// </summary>
        public string Name { get { return LoadCombination.Name; } }
        public LoadCombination LoadCombination { get; }
        public SectionalForcesResults FirstOrderSectionalForces { get; }
        public SectionalForcesResults? SecondOrderSectionalForces { get; }

    }
}
