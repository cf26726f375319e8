/*
 * A generic serviceability combination adding a deflection flag and a relative limit, which must
 * be 0 or more and below MaxValue, NaN rejected. The base duplicate checks run before this
 * validation, so a bad limit is reported only after the cases pass.
 */
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.LoadCombinations;
public class SLSLoadCombination : LoadCombination, ISLSLoadCombination
{
    public SLSLoadCombination(
        IEnumerable<LoadCaseWithFactor> loadCaseWithFactors,
        bool checkDeflection,
        double relativeDeflectionLimit,
        string name)
        : base(loadCaseWithFactors, name)
    {
        CheckDeflection = checkDeflection;

        if (double.IsNaN(relativeDeflectionLimit) || relativeDeflectionLimit < 0 || relativeDeflectionLimit >= double.MaxValue)
            throw new ArgumentException($"'{relativeDeflectionLimit}' is not a valid input for {nameof(relativeDeflectionLimit)}");
        RelativeDeflectionLimit = relativeDeflectionLimit;
    }

    public bool CheckDeflection { get; }

    public double RelativeDeflectionLimit { get; }
}
