/*
 * Holds the fire-design result for one load combination on a concrete member, pairing the analysis
 * results with the designer's fire calculations. Construction takes utilization from those
 * calculations, keeps the imperfection functions for later lookup along each axis, and validates
 * the long-term ratio. Design equations and calculation warnings are fetched from the designer
 * when asked, not copied.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using LoadCombination = DaldaVo.Library.Models.LoadCombinations.LoadCombination;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Concrete;

public class FireConcreteLoadCombinationResult : FireLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal FireConcreteLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult,
        Func<double, double> strongAxisImperfection, Func<double, double> weakAxisImperfection,
        bool validDeflection,double longTermRatio, bool biaxialStiffnessIsUsed)
        : base(loadCombination, firstOrderResult, secondOrderResult, validDeflection)
    {
        _designer = designer;
        // The utilization is taken from the fire calculations rather than the ULS or ALS ones. It
        // is stored before the argument checks that follow, so a later throw still abandons the
        // object.
        Utilization = _designer.FireCalculations.GetUtilization();
        StrongAxisImperfection = strongAxisImperfection ?? throw new ArgumentNullException(nameof(strongAxisImperfection));
        WeakAxisImperfection = weakAxisImperfection ?? throw new ArgumentNullException(nameof(weakAxisImperfection));

        // The check rejects NaN, values below zero and positive infinity. A ratio of 0 is allowed.
        if (double.IsNaN(longTermRatio) || longTermRatio < 0 || longTermRatio >= double.MaxValue)
            throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));
        LongTermRatio = longTermRatio;
        BiaxialStiffnessIsUsed = biaxialStiffnessIsUsed;
    }

    public override double Utilization
    {
        // With a null second-order result the member is treated as unstable and reports positive
        // infinity. Otherwise it reports the value read from the fire calculations.
        get => SecondOrderResult == null ? double.PositiveInfinity : _utilization;
        protected set => _utilization = value;
    }

    public double LongTermRatio { get; }
    public bool BiaxialStiffnessIsUsed { get; }
    Func<double, double> StrongAxisImperfection { get; }
    Func<double, double> WeakAxisImperfection { get; }
    public IEnumerable<BelveZa.Concrete.Library.Models.IConcreteCalculation> GetDesignEquations() => _designer.FireCalculations.GetDesignCalculations();

    public override string? GetWarning()
    {
        if (SecondOrderResult == null)
        {
            // The message names the load combination so that the warning can be traced to it.
            return "The model is unstable in load combination '" + LoadCombination.Name +
                   "' due to second order effects. Therefore only the first order results are available.";
        }

        return null;
    }

    public IEnumerable<string> GetCalculationWarnings() => _designer.CalculationWarnings;

    /// <summary>
    /// Each call runs the imperfection delegate supplied at construction, so results follow that
    /// function's own units and domain.
    /// </summary>
    public double GetStrongAxisImperfectionAt(double location) => StrongAxisImperfection(location);

    public double GetWeakAxisImperfectionAt(double location) => WeakAxisImperfection(location);
}
