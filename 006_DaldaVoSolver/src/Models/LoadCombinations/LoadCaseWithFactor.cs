/*
 * Binds a load case to a multiplication factor and hands out copies of the case's loads scaled by
 * it.
 */
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.LoadCombinations;

public class LoadCaseWithFactor
{
    public LoadCaseWithFactor(LoadCase loadCase, double factor)
    {
        LoadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));

        // Rejects NaN, infinities and the two extreme values; zero and negative factors are
        // allowed.
        if (double.IsNaN(factor) || factor <= double.MinValue || factor >= double.MaxValue)
            throw new ArgumentException($"'{factor}' is not a valid input for {nameof(factor)}");
        Factor = factor;
    }

    public LoadCase LoadCase { get; }

    public double Factor { get; }

    internal IReadOnlyList<Load> GetLoads()
    {
        return LoadCase.GetCopyOfLoadsMultiplyedByFactor(factor: Factor);
    }

}
