/*
 * Holds the ultimate-limit-state result for one load combination. Utilization is read from the
 * designer once at construction, while design equations and imperfection values are computed on
 * demand.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;
using DaldaVo.Library.V6.Models.MaterialResults;
using DaldaVo.Library.V6.Models.Materials;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using System;
using System.Collections.Generic;

namespace DaldaVo.Library.Results.LoadCombinationResults.Concrete;

public class ULSConcreteLoadCombinationResult : ULSLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal ULSConcreteLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination, 
        FEAResult firstOrderResult, FEAResult secondOrderResult, Func<double, double> strongAxisImperfection, 
        Func<double, double> weakAxisImperfection) : base(loadCombination, firstOrderResult, secondOrderResult)
    {
        // The designer is not null-checked, so a null designer fails on the next line with a
        // NullReferenceException.
        _designer = designer;

        Utilization = _designer.ULSCalculations.GetUtilization();

        StrongAxisImperfection = strongAxisImperfection ?? throw 
            new ArgumentNullException(nameof(strongAxisImperfection));
        WeakAxisImperfection = weakAxisImperfection ?? throw 
            new ArgumentNullException(nameof(weakAxisImperfection));
    }

    /// <summary>
    /// Maps a location to the strong-axis imperfection. It runs anew on each
    /// GetStrongAxisImperfectionAt call, so nothing is cached.
    /// </summary>
    private Func<double, double> StrongAxisImperfection { get; }

    private Func<double, double> WeakAxisImperfection { get; }

    /// <summary>
    /// Queries the designer on every call instead of reading a stored list.
    /// </summary>
    public IEnumerable<IConcreteCalculation> GetDesignEquations() => _designer.ULSCalculations.GetDesignCalculations();

    public double GetStrongAxisImperfectionAt(double location) => StrongAxisImperfection(location);

    public double GetWeakAxisImperfectionAt(double location) => WeakAxisImperfection(location);
}
