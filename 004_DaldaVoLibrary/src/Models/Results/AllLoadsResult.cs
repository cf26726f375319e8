/*
 * Base result that requires a first-order FEA result and keeps an optional second-order result and
 * a deflection validity flag. Utilization and the deflection values start null and are filled in
 * only by derived classes through their protected setters.
 */
using System;
using DaldaVo.Solver;
using DaldaVo.Solver.Models;

namespace DaldaVo.Library.Models.Results;

public class AllLoadsResult : ICalculationResult
{
    internal AllLoadsResult(FEAResult firstOrderResult, FEAResult? secondOrderResult, bool validDeflection)
    {
        FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
        SecondOrderResult = secondOrderResult;
        ValidDeflection = validDeflection;
    }

    public FEAResult FirstOrderResult { get; }
    public FEAResult? SecondOrderResult { get; }
    public double? Utilization { get; protected set; }
    public double? MaximumRelativeDeflection { get; protected set; }
    public double? MaximumDeflection { get; protected set; }
    public bool ValidDeflection { get; }

    public virtual string? GetWarning()
    {
        if (Utilization == null) return null;
        return null;
    }
}
