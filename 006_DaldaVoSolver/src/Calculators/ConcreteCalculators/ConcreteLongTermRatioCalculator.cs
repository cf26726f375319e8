/*
 * Computes a long-term ratio for a concrete column from load-case results. It relies on the base
 * class to build short- and long-term sectional forces and to combine them. The all-loads entry
 * point builds a combination in which every load case has factor 1. The projection override passes
 * only the two bending moments of each pair of forces to the base calculation.
 */
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.LoadCombinations.Concrete;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Concrete;
using System.Collections.Generic;

namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    /// <summary>
    /// <see cref="LongTermRatioCalculator"/> for <see cref="ConcreteColumn"/>
    /// </summary>
    internal class ConcreteLongTermRatioCalculator : LongTermRatioCalculator
    {
        internal ConcreteLongTermRatioCalculator()
        {
        }

        /// <summary>
        /// Calculates the long term ratio of the provided <paramref name="loadCaseResults"/>
        /// </summary>
        /// <param name="loadCaseResults"></param>
        /// <param name="loadCombination"></param>
        /// <returns></returns>
        internal double CalculateLongTermRatio(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, ConcreteLoadCombination loadCombination)
        {
            // Both sequences come from the same results and combination through base-class
            // methods, and the base overload compares them.
            var shortTermSectionalForces = GenerateSectionalForces(loadCaseResults, loadCombination);
            var longTermSectionalForces = GenerateLongTermSectionalForces(loadCaseResults, loadCombination);
            return CalculateLongTermRatio(shortTermSectionalForces, longTermSectionalForces);
        }

        /// <summary>
        /// Calculates the long term ratio of the provided <paramref name="loadCaseResults"/>with the assumption that every load is applied
        /// </summary>
        /// <param name="loadCaseResults"></param>
        /// <returns></returns>
        internal double CalculateLongTermRatioForAllLoads(IEnumerable<ConcreteLoadCaseResult> loadCaseResults)
        {
            // Each load case gets factor 1. The name, the PositiveStrongAxis type and the null
            // last argument are fixed values that do not depend on the input.
            List<ConcreteLoadCaseWithFactor> loadCases = [];
            foreach(var loadCaseResult in  loadCaseResults)
            {
                loadCases.Add(new ConcreteLoadCaseWithFactor(loadCaseResult.LoadCase, 1));
            }
            var loadCombination = new ConcreteLoadCombination(loadCases, "All Loads", Enums.ImperfectionType.PositiveStrongAxis, null);
            return CalculateLongTermRatio(loadCaseResults, loadCombination);
        }

        /// <inheritdoc/>
        protected override (double, double) CalculateLongTermSectionalForcesProjectedOntoShortTerm(SectionalForce sectionalForce, SectionalForce longTermSectionalForce)
        {
            // Only the strong- and weak-axis bending moments of the two forces reach the base
            // overload, and its two results are returned unchanged and in order.
            var result = CalculateLongTermSectionalForcesProjectedOntoShortTerm(sectionalForce.StrongAxisBendingMoment, sectionalForce.WeakAxisBendingMoment,
                longTermSectionalForce.StrongAxisBendingMoment, longTermSectionalForce.WeakAxisBendingMoment);
            var adjustedLongTermN1 = result.Item1;
            var adjustedLongTermMy1 = result.Item2;
            return (adjustedLongTermN1, adjustedLongTermMy1);
        }
    }
}
