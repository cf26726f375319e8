/*
 * A load case that adds a load duration and a psi2 value, with psi2 accepted from 0 upward and
 * NaN, negatives or MaxValue and above rejected.
 */
using System;

using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.Loads;

namespace DaldaVo.Solver.Models.LoadCases;

public class TimberLoadCase : LoadCase
{
    public TimberLoadCase(System.Collections.Generic.IEnumerable<Load> loads, bool includeSelfWeight, LoadDuration loadDuration, double psi2) : base(loads, includeSelfWeight)
    {
        LoadDuration = loadDuration;
        if (double.IsNaN(psi2) || psi2 < 0 || psi2 >= double.MaxValue)
            throw new ArgumentException($"'{psi2}' is not a valid input for {nameof(psi2)}");
        Psi2 = psi2;
    }

    public LoadDuration LoadDuration { get; }
    public double Psi2 { get; }
}
