/*
 * Builds the accidental-limit-state result for one load combination on a concrete member, wrapping
 * the first- and second-order analysis results. The constructor reads utilization from the
 * designer's ALS calculations, stores the two imperfection functions and checks the long-term
 * ratio. Later calls delegate to the same designer for design equations and warnings.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using LoadCombination = DaldaVo.Library.Models.LoadCombinations.LoadCombination;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Concrete;

public class ALSConcreteLoadCombinationResult : ALSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal ALSConcreteLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult,
        Func<double, double> strongAxisImperfection, Func<double, double> weakAxisImperfection, bool validDeflection,
        double longTermRatio, bool biaxialStiffnessIsUsed)
        : base(loadCombination, firstOrderResult, secondOrderResult, validDeflection)
    {
        _designer = designer;
        // Utilization is read only once, here. The getter below can still hide the stored value.
        Utilization = _designer.ALSCalculations.GetUtilization();
        StrongAxisImperfection = strongAxisImperfection ?? throw new ArgumentNullException(nameof(strongAxisImperfection));
        WeakAxisImperfection = weakAxisImperfection ?? throw new ArgumentNullException(nameof(weakAxisImperfection));

        // Zero and any finite positive value pass. NaN, negatives and positive infinity (which is
        // not below double.MaxValue) throw, so 0.5 is kept and -0.1 is rejected.
        if (double.IsNaN(longTermRatio) || longTermRatio < 0 || longTermRatio >= double.MaxValue)
            throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));
        LongTermRatio = longTermRatio;
        BiaxialStiffnessIsUsed = biaxialStiffnessIsUsed;
    }

    public override double Utilization
    {
        // When there is no second-order result, which is the same condition that makes GetWarning
        // report instability, utilization reads as positive infinity instead of the stored value.
        get => SecondOrderResult == null ? double.PositiveInfinity : _utilization;
        protected set => _utilization = value;
    }

    public double LongTermRatio { get; }
    public bool BiaxialStiffnessIsUsed { get; }
    Func<double, double> StrongAxisImperfection { get; }

    Func<double, double> WeakAxisImperfection { get; }
    public IEnumerable<BelveZa.Concrete.Library.Models.IConcreteCalculation> GetDesignEquations() => _designer.ALSCalculations.GetDesignCalculations();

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
    /// Evaluates the stored strong-axis function at the given location, with no range check on the
    /// location.
    /// </summary>
    public double GetStrongAxisImperfectionAt(double location) => StrongAxisImperfection(location);

    public double GetWeakAxisImperfectionAt(double location) => WeakAxisImperfection(location);
}
