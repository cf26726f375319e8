/*
 * Keeps a snapshot of its loads and a self-weight flag; scaled copies multiply each load by a
 * factor and, when the flag is set, append one self-weight entry holding that factor.
 */
using DaldaVo.Solver.Models.Loads;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Solver.Models.LoadCases;

public class LoadCase
{
    public LoadCase(IEnumerable<Load> loads, bool includeSelfWeight) 
    {       
        // ToList copies the input, so later changes to the caller's collection do not reach this
        // case.
        this.Loads = loads.ToList().AsReadOnly();
        IncludeSelfWeight = includeSelfWeight;
    }

    public IReadOnlyList<Load> Loads { get; }

    public bool IncludeSelfWeight { get; }

    internal IReadOnlyList<Load> GetCopyOfLoadsMultiplyedByFactor(double factor = 1)
    {
        List<Load> loads = [];

        foreach (var load in this.Loads)
        {
            loads.Add(load.GetCopyMultiplyedByFactor(factor));
        }

        if (IncludeSelfWeight)
        {
            loads.Add(new SelfWeight(factor));
        }

        return loads.AsReadOnly();
    }
}
