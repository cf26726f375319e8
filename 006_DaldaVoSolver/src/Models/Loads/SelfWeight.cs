/*
 * Self weight as a load scaled by a factor, with no x positions of its own.
 */
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.Loads;
internal class SelfWeight : Load
{
    public SelfWeight(double loadFactor)
    {
        if (double.IsNaN(loadFactor) || loadFactor <= double.MinValue || loadFactor >= double.MaxValue)
            throw new ArgumentException($"'{loadFactor}' is not a valid input for {nameof(loadFactor)}");
        LoadFactor = loadFactor;
    }

    internal double LoadFactor { get; }

    internal override SelfWeight GetCopyMultiplyedByFactor(double factor)
    {
        // Copies compound the factor: a SelfWeight(1.35) copied with 0.8 holds 1.08.
        return new SelfWeight(factor * LoadFactor);
    }

    internal override IReadOnlyList<double> GetXCoordinates()
    {
        List<double> result = new List<double>();
        return result;
    }

    internal double GetLoadIntensity(double selfWeight)
    {
        // Example: factor 1.2 and self weight 10 give 1.2 × 10 × 9.82 = 117.84.
        return LoadFactor * selfWeight * 9.82;
    }
}
