/*
 * A load combination limited to timber cases with a load duration given by the caller rather than
 * derived from the cases. The typed list hides the base list and holds the same collection.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.LoadCombinations.Timber;

public class TimberLoadCombination : LoadCombination
{
    public TimberLoadCombination(IEnumerable<TimberLoadCaseWithFactor> loadCaseWithFactors, LoadDuration loadDuration, string name)
        : base(loadCaseWithFactors, name)
    {
        LoadCaseWithFactors = loadCaseWithFactors ?? throw new ArgumentNullException(nameof(loadCaseWithFactors));
        LoadDuration = loadDuration;
    }
    public new IEnumerable<TimberLoadCaseWithFactor> LoadCaseWithFactors { get; }
    public LoadDuration LoadDuration { get; }
}
