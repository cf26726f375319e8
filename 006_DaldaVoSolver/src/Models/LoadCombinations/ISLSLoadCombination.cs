/*
 * Describes a serviceability combination: a name, factored load cases, and whether deflection is
 * checked against a relative limit.
 */
using DaldaVo.Solver.Models.LoadCases;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.LoadCombinations;
public interface ISLSLoadCombination
{
    public bool CheckDeflection { get; }
    public double RelativeDeflectionLimit { get; }
    public string Name { get; }
    public IEnumerable<LoadCaseWithFactor> LoadCaseWithFactors { get; }
}
