/*
 * Represents the ultimate-limit-state result of one load combination for a concrete member. The
 * constructor stores the designer, reads utilization from its ULS calculations, keeps the strong-
 * and weak-axis imperfection functions and checks the long-term ratio. The accessors forward to
 * the designer or evaluate those functions on demand.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using LoadCombination = DaldaVo.Library.Models.LoadCombinations.LoadCombination;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Concrete;

public class ULSConcreteLoadCombinationResult : ULSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal ULSConcreteLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult,
        Func<double, double> strongAxisImperfection, Func<double, double> weakAxisImperfection, bool validDeflection, double longTermRatio, bool biaxialStiffnessIsUsed)
        : base(loadCombination, firstOrderResult, secondOrderResult, validDeflection)
    {
        _designer = designer;
        // This line dereferences the constructor argument directly, so the designer must be
        // non-null and already hold its ULS calculations.
        Utilization = designer.ULSCalculations.GetUtilization();
        StrongAxisImperfection = strongAxisImperfection ?? throw new ArgumentNullException(nameof(strongAxisImperfection));
        WeakAxisImperfection = weakAxisImperfection ?? throw new ArgumentNullException(nameof(weakAxisImperfection));

        // Valid ratios lie in [0, double.MaxValue). NaN, negative values and positive infinity
        // raise ArgumentException.
        if (double.IsNaN(longTermRatio) || longTermRatio < 0 || longTermRatio >= double.MaxValue)
            throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));
        LongTermRatio = longTermRatio;
        BiaxialStiffnessIsUsed = biaxialStiffnessIsUsed;
    }

    public override double Utilization
    {
        // A missing second-order result, which GetWarning reports as instability, forces
        // utilization to positive infinity. The stored ULS value is returned only when that result
        // exists.
        get => SecondOrderResult == null ? double.PositiveInfinity : _utilization;
        protected set => _utilization = value;
    }

    public double LongTermRatio { get; }
    public bool BiaxialStiffnessIsUsed { get; }

    Func<double, double> StrongAxisImperfection { get; }

    Func<double, double> WeakAxisImperfection { get; }

    /// <summary>
    /// The calculations are enumerated from the designer on each call, not cached.
    /// </summary>
    public IEnumerable<BelveZa.Concrete.Library.Models.IConcreteCalculation> GetDesignEquations() => _designer.ULSCalculations.GetDesignCalculations();

    public override string? GetWarning()
    {
        if (SecondOrderResult == null)
        {
            return "The model is unstable in load combination '" + LoadCombination.Name +
                   "' due to second order effects. Therefore only the first order results are available.";
        }

        return null;
    }

    public IEnumerable<string> GetCalculationWarnings() => _designer.CalculationWarnings;

    /// <summary>
    /// The location is passed straight to the imperfection function supplied at construction.
    /// </summary>
    public double GetStrongAxisImperfectionAt(double location) => StrongAxisImperfection(location);

    public double GetWeakAxisImperfectionAt(double location) => WeakAxisImperfection(location);
}
