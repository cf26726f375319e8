/*
 * Groups factored load cases under a name and flattens them into one load list. The constructor
 * rejects a null set, repeated entries and repeated load cases, comparing with default equality;
 * the set is stored as given, not copied.
 */
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Solver.Models.LoadCombinations;
public class LoadCombination
{
    public LoadCombination(IEnumerable<LoadCaseWithFactor> loadCaseWithFactors, string name)
    {
        if (loadCaseWithFactors == null)
            throw new ArgumentNullException(nameof(loadCaseWithFactors));

        if (loadCaseWithFactors.Count() != loadCaseWithFactors.Distinct().Count())
            throw new ArgumentException("The same load combination with factor is included more than once", nameof(loadCaseWithFactors));

        if (loadCaseWithFactors.Select(item => item.LoadCase).Count() !=
            loadCaseWithFactors.Select(item => item.LoadCase).Distinct().Count())
            throw new ArgumentException("The same load case is included in more than one load combination with factors", nameof(loadCaseWithFactors));

        LoadCaseWithFactors = loadCaseWithFactors;
        Name = name;
    }

    public IEnumerable<LoadCaseWithFactor> LoadCaseWithFactors { get; }

    public string Name { get; }

    internal IEnumerable<Load> GetLoads()
    {
        List<Load> loads = new List<Load>();

        // Concatenates in entry order; each entry contributes fresh scaled copies, including its
        // own self-weight item, so two cases with self weight yield two such items.
        foreach (var item in LoadCaseWithFactors)
            loads.AddRange(item.GetLoads());

        return loads.AsReadOnly();


    }
}
