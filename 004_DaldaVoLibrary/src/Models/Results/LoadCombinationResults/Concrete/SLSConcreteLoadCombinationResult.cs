/*
 * Collects the serviceability results for a concrete member under one SLS load combination:
 * deflection, crack width and reinforcement stress, each paired with its limit. The constructor
 * fills only the checks the load combination switches on. When the designer has no SLS
 * calculations, each enabled check's value is set to positive infinity and its limit is left
 * unset. Design equations and warnings come from the same designer on request.
 */
using DaldaVo.Library.Models.LoadCombinations;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults.Concrete;

public class SLSConcreteLoadCombinationResult : SLSLoadCombinationResult
{
    readonly BelveZaer _designer;

    internal SLSConcreteLoadCombinationResult(BelveZaer designer, SLSLoadCombination loadCombination,
        FEAResult? firstOrderResult, FEAResult? secondOrderResult, bool validDeflection,
        double longTermRatio, bool biaxialStiffnessIsUsed)
        : base(loadCombination, firstOrderResult, secondOrderResult, validDeflection)
    {
        // Unlike the other concrete results, this one throws at once on a null designer, because
        // every check below reads from it.
        _designer = designer ?? throw new ArgumentNullException(nameof(designer));

        // NaN, negative and infinite ratios throw; 0 and finite positives are stored.
        if (double.IsNaN(longTermRatio) || longTermRatio < 0 || longTermRatio >= double.MaxValue)
            throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));
        LongTermRatio = longTermRatio;
        // Deflection is handled only when the combination asks for it. Otherwise both the
        // deflection value and its limit keep their defaults.
        if (loadCombination.DeflectionCheck)
        {
            if (_designer.SLSCalculations.Any()) //If ULS, designresults are not calculated for SLS
            {
                RelativeDeflectionLimit = loadCombination.DeflectionLimit;
                // The maximum is assigned only when the call yields a non-null value. The limit,
                // however, is set as soon as calculations exist.
                if (designer?.SLSCalculations?.GetMaximumRelativeDeflection() is { } max)
                {
                    MaximumRelativeDeflection = max;
                }
            }
            else
            {
                // With no SLS calculations the deflection is set to infinity so that the enabled
                // check does not look satisfied.
                MaximumRelativeDeflection = double.PositiveInfinity;
            }
        }

        if (loadCombination.CrackWidthCheck)
        {
            // Unlike the deflection branch, this test also guards against a null SLSCalculations
            // before calling Any.
            if (_designer.SLSCalculations != null && _designer.SLSCalculations.Any())
            {
                CrackWidthLimit = loadCombination.CrackWidthLimit;
                // As with deflection, the crack width is taken from the designer's maximum only if
                // that lookup yields a value.
                if (designer?.SLSCalculations?.GetMaxCrackWidth() is { } max)
                {
                    CrackWidth = max;
                }
            }
            else
            {
                CrackWidth = double.PositiveInfinity;
            }
        }

        // Same pattern for relative stress in the reinforcement: a limit and a maximum when
        // calculations exist, and infinity when they do not.
        if (loadCombination.RelativeStressCheck)
        {
            if (_designer.SLSCalculations != null && _designer.SLSCalculations.Any())
            {
                RelativeStressLimit = loadCombination.RelativeStressLimit;
                if (_designer.SLSCalculations.GetMaxRelativeStressInReinforcement() is { } max)
                {
                    RelativeStress = max;
                }
            }
            else
            {
                RelativeStress = double.PositiveInfinity;
            }
        }
        BiaxialStiffnessIsUsed = biaxialStiffnessIsUsed;
    }


    public double LongTermRatio { get; }

    public double CrackWidth { get; }

    public double? CrackWidthLimit { get; }

    public double RelativeStress { get; }

    public double? RelativeStressLimit { get; }

    public bool BiaxialStiffnessIsUsed { get; }

    public IEnumerable<BelveZa.Concrete.Library.Models.IConcreteCalculation> GetDesignEquations() =>
        _designer.SLSCalculations.GetDesignCalculations();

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
}
