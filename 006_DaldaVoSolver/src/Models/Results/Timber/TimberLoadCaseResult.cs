/*
 * Pairs a timber load case with its first-order forces, keeping the load case typed as
 * TimberLoadCase.
 */
using System;
using DaldaVo.Solver.Models.LoadCases;

namespace DaldaVo.Solver.Models.Results.Timber
{
    public class TimberLoadCaseResult : LoadCaseResult
    {
        internal TimberLoadCaseResult(TimberLoadCase loadCase, SectionalForcesResults firstOrderSectionalForces) : base(loadCase, firstOrderSectionalForces)
        {
            LoadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
        }

        new public TimberLoadCase LoadCase { get; }
    }
}
