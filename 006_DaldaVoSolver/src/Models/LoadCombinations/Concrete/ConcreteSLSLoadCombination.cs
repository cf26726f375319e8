/*
 * A concrete serviceability combination that stores flags for deflection, stress and crack width
 * checks together with their limits. It always passes ImperfectionType.None and no imperfection
 * factor to its base, so these combinations carry no imperfection.
 */
using DaldaVo.Solver.Enums;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.LoadCombinations.Concrete;
public class ConcreteSLSLoadCombination : ConcreteLoadCombination, ISLSLoadCombination
{
    public ConcreteSLSLoadCombination(
        IEnumerable<ConcreteLoadCaseWithFactor> loadCaseWithFactors,
        bool checkDeflection,
        double relativeDeflectionLimit,
        string name,
        bool stressCheck,
        bool crackWidthCheck,
        double stressLimit,
        double crackWidthLimit)
        : base(loadCaseWithFactors, name, ImperfectionType.None, null)
    {
        StressCheck = stressCheck;
        CrackWidthCheck = crackWidthCheck;
        CheckDeflection = checkDeflection;

        // Each limit must be 0 or more and below MaxValue, with NaN rejected; the checks run in
        // the order deflection, stress, crack width, so the first bad one is reported, and the
        // three flags are already set before any of them.
        if (double.IsNaN(relativeDeflectionLimit) || relativeDeflectionLimit < 0 || relativeDeflectionLimit >= double.MaxValue)
            throw new ArgumentException($"'{relativeDeflectionLimit}' is not a valid input", nameof(relativeDeflectionLimit));
        RelativeDeflectionLimit = relativeDeflectionLimit;

        if (double.IsNaN(stressLimit) || stressLimit < 0 || stressLimit >= double.MaxValue)
            throw new ArgumentException($"'{stressLimit}' is not a valid input", nameof(stressLimit));
        StressLimit = stressLimit;

        if (double.IsNaN(crackWidthLimit) || crackWidthLimit < 0 || crackWidthLimit >= double.MaxValue)
            throw new ArgumentException($"'{crackWidthLimit}' is not a valid input", nameof(crackWidthLimit));
        CrackWidthLimit = crackWidthLimit;
    }

    public bool CheckDeflection { get; }

    public double RelativeDeflectionLimit { get; }

    public bool StressCheck { get; }

    public bool CrackWidthCheck { get; }

    public double StressLimit { get; }

    public double CrackWidthLimit { get; }
}
