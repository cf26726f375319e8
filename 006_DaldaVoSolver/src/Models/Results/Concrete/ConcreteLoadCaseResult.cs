/*
 * Pairs a concrete load case with its first-order sectional forces and a deflection validity flag.
 * The load case stays typed as ConcreteLoadCase by hiding the base property.
 */
using DaldaVo.Solver.Models.LoadCases;
using System;

namespace DaldaVo.Solver.Models.Results.Concrete
{
    public class ConcreteLoadCaseResult : LoadCaseResult
    {
        internal ConcreteLoadCaseResult(ConcreteLoadCase loadCase, SectionalForcesResults firstOrderSectionalForces, bool validDeflection) : base(loadCase, firstOrderSectionalForces)
        {
            LoadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
            ValidDeflection = validDeflection;
        }

        new public ConcreteLoadCase LoadCase { get; }
        public bool ValidDeflection { get; }
    }
}
