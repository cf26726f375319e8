/*
 * Pairs a timber load case with a factor; GetLongTermFactor returns the smaller of psi2 and the
 * factor, so factor 0.5 with psi2 0.6 gives 0.5.
 */
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;
using System;

namespace DaldaVo.Solver.Models.LoadCombinations.Timber;

public class TimberLoadCaseWithFactor : LoadCaseWithFactor, ILongTermLoadCaseWithFactor
{
    public TimberLoadCaseWithFactor(TimberLoadCase loadCase, double factor) :
        base(loadCase, factor)
    {
        LoadCase = loadCase ?? throw new ArgumentNullException(nameof(LoadCase));
    }

    public new TimberLoadCase LoadCase { get; }

    public double GetLongTermFactor()
    {
        return Math.Min(LoadCase.Psi2, this.Factor);
    }
}
