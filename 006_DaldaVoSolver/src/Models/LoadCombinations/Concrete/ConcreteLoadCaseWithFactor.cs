/*
 * Pairs a concrete load case with a factor; its long-term factor is the smaller of psi2 and the
 * factor, e.g. psi2 0.3 and factor 1.35 give 0.3.
 */
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;
using System;

namespace DaldaVo.Solver.Models.LoadCombinations.Concrete;
public class ConcreteLoadCaseWithFactor : LoadCaseWithFactor, ILongTermLoadCaseWithFactor
{
    public ConcreteLoadCaseWithFactor(ConcreteLoadCase loadCase, double factor) :
        base(loadCase, factor)
    {
        LoadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
    }

    public new ConcreteLoadCase LoadCase { get; }

    public double GetLongTermFactor()
    {
        return Math.Min(LoadCase.Psi2, this.Factor);
    }
}
