/*
 * A load case that also carries a psi2 value, fixed at construction.
 */
using System;
using System.Collections.Generic;

using DaldaVo.Solver.Models.Loads;

namespace DaldaVo.Solver.Models.LoadCases;

public class ConcreteLoadCase : LoadCase
{
    public ConcreteLoadCase(IEnumerable<Load> loads, bool includeSelfWeight, double psi2) : base(loads, includeSelfWeight)
    {
        // Accepts psi2 from 0 upward; NaN, negatives, MaxValue and positive infinity are rejected.
        if (double.IsNaN(psi2) || psi2 < 0 || psi2 >= double.MaxValue)
            throw new ArgumentException($"'{psi2}' is not a valid input for {nameof(psi2)}");
        Psi2 = psi2;
    }

    public double Psi2 { get; }
}
