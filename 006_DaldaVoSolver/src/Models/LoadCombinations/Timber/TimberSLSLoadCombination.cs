/*
 * A timber serviceability combination that adds a final-deflection flag, a deflection check flag
 * and a relative deflection limit.
 */
using System;
using System.Collections.Generic;

using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;

namespace DaldaVo.Solver.Models.LoadCombinations.Timber;
public class TimberSLSLoadCombination : TimberLoadCombination, ISLSLoadCombination
{
    public TimberSLSLoadCombination(
        IEnumerable<TimberLoadCaseWithFactor> loadCaseWithFactors,
        LoadDuration loadDuration,
        bool checkDeflection,
        double relativeDeflectionLimit,
        string name,
        bool finalDeflection)
        : base(loadCaseWithFactors, loadDuration, name)
    {
        FinalDeflection = finalDeflection;
        CheckDeflection = checkDeflection;
        // The limit must be 0 or more and below MaxValue, NaN rejected; both flags are already
        // stored and the base checks have run before this throws.
        if (double.IsNaN(relativeDeflectionLimit) || relativeDeflectionLimit < 0 || relativeDeflectionLimit >= double.MaxValue)
            throw new ArgumentException($"'{relativeDeflectionLimit}' is not a valid input", nameof(relativeDeflectionLimit));

        RelativeDeflectionLimit = relativeDeflectionLimit;
    }

    public bool FinalDeflection { get; }

    public bool CheckDeflection { get; }

    public double RelativeDeflectionLimit { get; }
}
