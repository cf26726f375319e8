/*
 * A load combination restricted to concrete cases that also records an imperfection type and an
 * optional imperfection factor. The base constructor runs its duplicate checks first; the typed
 * list then hides the base list and refers to the same collection.
 */
using DaldaVo.Solver.Enums;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.LoadCombinations.Concrete;

public class ConcreteLoadCombination : LoadCombination
{
    public ConcreteLoadCombination(IEnumerable<ConcreteLoadCaseWithFactor> loadCaseWithFactors, string name, ImperfectionType imperfectionType, double? imperfectionFactor)
        : base(loadCaseWithFactors, name)
    {
        LoadCaseWithFactors = loadCaseWithFactors ?? throw new ArgumentNullException(nameof(loadCaseWithFactors));
        ImperfectionType = imperfectionType;
        ImperfectionFactor = imperfectionFactor;
    }

    public new IEnumerable<ConcreteLoadCaseWithFactor> LoadCaseWithFactors { get; }
    public ImperfectionType ImperfectionType { get; }
    public double? ImperfectionFactor { get; }

}
