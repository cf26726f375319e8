/*
 * Finds input intervals for root finding on a function that may throw for some inputs.
 * FindLowerAndUpperBoundThatDoesNotCrash first shrinks the initial bounds to the widest span of
 * non-throwing inputs it has sampled. FindLowestIntervalWithAtleastOneRoot then bisects inside
 * that span, using a forward-difference slope to decide which half to keep, until it brackets a
 * sign change. Each evaluation is wrapped by TryCalculatingF, which turns an exception into a
 * result flagged as crashing.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;

internal static class RootFindingIntervals
{
    internal static (double lowerBound, double upperBound) FindLowestIntervalWithAtleastOneRoot(Func<double, IRootFindingResult> f, double lowerBoundInitial,
    double upperBoundInitial, int maxNumberOfIterations = 10)
    {
        var lp = FindLowerAndUpperBoundThatDoesNotCrash(f, lowerBoundInitial, upperBoundInitial);
        var lower = lp.lowerBound;
        var upper = lp.upperBound;

        // A NaN value from f makes Math.Sign throw ArithmeticException in the comparison below.
        double resultLower = f(lower).Value;
        double resultUpper = f(upper).Value;

        // Math.Sign of 0 is 0, so an endpoint where f is exactly zero also counts as a sign change
        // here.
        if (Math.Sign(resultLower) != Math.Sign(resultUpper))
        {
            return (lower, upper);
        }

        // resultLower is never re-evaluated. lower moves only to a midpoint whose sign matched
        // resultLower, so its sign still describes the current lower bound.
        bool needLargerXToGetCloserToZero = resultLower < 0;

        for (int i = 0; i < maxNumberOfIterations; i++)
        {
            // The lower half is tested first, so when it holds a sign change it is returned even
            // if the upper half holds one too.
            var middle = (lower + upper) / 2.0;
            var middleResult = f(middle).Value;

            if (Math.Sign(resultLower) != Math.Sign(middleResult))
            {
                return (lower, middle);
            }

            // A forward step of 1E-8 estimates the slope at the midpoint. The kept half is the one
            // where |f| falls toward zero: with a negative f, a rising slope moves lower up, and
            // with a positive f, a rising slope moves upper down. If the two values are equal, no
            // bound moves and the next iteration tests the same midpoint.
            var middleEpsilonResult = f(middle + 1E-8).Value;
            if (middleResult < middleEpsilonResult && needLargerXToGetCloserToZero)
            {
                lower = middle;
            }
            else if (middleResult > middleEpsilonResult && needLargerXToGetCloserToZero)
            {
                 upper = middle;
            }
            else if (middleResult < middleEpsilonResult && needLargerXToGetCloserToZero == false)
            {
                upper = middle;
            }
            else if (middleResult > middleEpsilonResult && needLargerXToGetCloserToZero == false)
            {
                lower = middle;
            }
        }

        throw new Exception("Intervals with at least one solution was not found");
    }

    internal static (double lowerBound, double upperBound) FindLowerAndUpperBoundThatDoesNotCrash(Func<double, IRootFindingResult> f,
        double lowerBoundInitial, double upperBoundInitial)
    {
        var maxNumberOfCalculationsForValidResults = 20;
        var maxNumberOfIterationsToFindLowestInterval = 10;

        double lowerBound = lowerBoundInitial;
        double upperBound = upperBoundInitial;
        // The stopping gap for the boundary searches is 1% of the initial width.
        double epsilon = (upperBound - lowerBound) / 100;

        CalculationResult lowerBoundCalculationResult = TryCalculatingF(f, lowerBound);
        CalculationResult upperBoundCalculationResult = TryCalculatingF(f, upperBound);

        // When both bounds evaluate without throwing, they are returned unchanged and f is not
        // sampled further.
        if (lowerBoundCalculationResult.IsCrashing == false && upperBoundCalculationResult.IsCrashing == false)
            return (lowerBound, upperBound);

        List<CalculationResult> calculationResults = new() { lowerBoundCalculationResult, upperBoundCalculationResult };

        calculationResults = CalculateUntilAValidResultIsFound(f, calculationResults, lowerBound, upperBound
            , maxNumberOfCalculationsForValidResults);

        calculationResults = calculationResults.OrderBy(item => item.InputValue).ToList();
        // After sorting, this is the smallest non-throwing input found so far, and it anchors the
        // boundary searches.
        CalculationResult validResultWithMidpoint = calculationResults.GetValidResult() ?? throw new Exception("A Valid Result could not be found");

        // This bisects between the largest throwing input below the anchor and the anchor itself,
        // for at most 10 steps or until the gap is under epsilon. For example, on [0,10] where f
        // throws below 3, the midpoints are 5, 2.5, 3.75, 3.125, 2.8125, 2.96875 and 3.046875, so
        // the result becomes (3.046875, 10).
        if (lowerBoundCalculationResult.IsCrashing)
        {
            double lowerCalculatedValues = calculationResults.Where(item => item.IsCrashing && item.InputValue <= validResultWithMidpoint.InputValue).Max(item => item.InputValue);
            double upperCalculatedValues = validResultWithMidpoint.InputValue;

            for (int i = 0; i < maxNumberOfIterationsToFindLowestInterval; i++)
            {
                double middlepoint = (lowerCalculatedValues + upperCalculatedValues) / 2;
                CalculationResult middleResult = TryCalculatingF(f, middlepoint);
                calculationResults.Add(middleResult);

                if (middleResult.IsCrashing)
                    lowerCalculatedValues = middlepoint;
                else
                    upperCalculatedValues = middlepoint;

                calculationResults = calculationResults.OrderBy(item => item.InputValue).ToList();
                if (lowerCalculatedValues + epsilon > upperCalculatedValues)
                    break;
            }
        }

        // Here lowerCalculatedValues holds the throwing side, starting at the smallest throwing
        // input above the anchor. A throw moves that side down and a success moves the anchor up.
        if (upperBoundCalculationResult.IsCrashing)
        {
            double upperCalculatedValues = validResultWithMidpoint.InputValue;
            double lowerCalculatedValues = calculationResults.Where(item => item.IsCrashing && item.InputValue >= validResultWithMidpoint.InputValue).Min(item => item.InputValue);

            for (int i = 0; i < maxNumberOfIterationsToFindLowestInterval; i++)
            {
                double middlepoint = (upperCalculatedValues + lowerCalculatedValues)/2;
                CalculationResult middleResult = TryCalculatingF(f, middlepoint);
                calculationResults.Add(middleResult);

                if (middleResult.IsCrashing)
                    lowerCalculatedValues = middlepoint;
                else
                    upperCalculatedValues = middlepoint;

                calculationResults = calculationResults.OrderBy(item => item.InputValue).ToList();
                if (upperCalculatedValues + epsilon > lowerCalculatedValues)
                    break;
            }
        }

        calculationResults = calculationResults.OrderBy(item => item.InputValue).ToList();
        // Every non-throwing input evaluated so far counts, so the returned span runs from the
        // smallest to the largest of them. Fewer than two distinct evaluations cannot form a span.
        List<CalculationResult> validResults = GetValidResults(calculationResults);

        if (validResults.Count() < 2)
        {
            throw new Exception("Solution with to valid limits could not be found");
        }

        return (validResults.Min(item => item.InputValue), validResults.Max(item => item.InputValue));
    }

    private static List<CalculationResult> CalculateUntilAValidResultIsFound(Func<double, IRootFindingResult> f, List<CalculationResult> calculationResults,
        double lowerBound, double upperBound, int maxNumberOfCalculationsForValidResults)
    {
        List<CalculationResult> listedOfCalculationResults = new();
        listedOfCalculationResults.AddRange(calculationResults);

        CalculationResult? validResult = listedOfCalculationResults.GetValidResult();

        if (validResult == null)
        {
            for (int i = 0; i < maxNumberOfCalculationsForValidResults; i++)
            {
                // Random sampling happens only when neither initial bound evaluates. It draws up
                // to 20 uniform inputs in [lowerBound, upperBound) and stops at the first one that
                // does not throw.
                double x = lowerBound + (new Random()).NextDouble() * (upperBound - lowerBound);
                var result = TryCalculatingF(f, x);
                listedOfCalculationResults.Add(result);

                if (result.IsCrashing == false)
                {
                    validResult = result;
                    break;
                }
            }

        }

        if (validResult == null) throw new Exception("Valid Limits could not be found");
        return listedOfCalculationResults;
    }

    private static List<CalculationResult> GetValidResults(this List<CalculationResult> calculationResults)
    {
        var result = calculationResults.Where(item => item.IsCrashing == false);
        return result.ToList();
    }

    /// <summary>
    /// This returns the first non-throwing entry in list order, or null if there is none.
    /// </summary>
    private static CalculationResult? GetValidResult(this List<CalculationResult> calculationResults)
    {
        CalculationResult? result = null;

        var validResults = calculationResults.GetValidResults();
        if (validResults.Count() > 0)
            result = validResults.First();

        return result;
    }

    /// <summary>
    /// The signs of the first and last non-throwing entries are compared in the list's own order.
    /// </summary>
    private static bool IsValidBoundsWithOppositeSignFound(this List<CalculationResult> calculationResults)
    {
        var sortedCalculationResults = calculationResults.OrderBy(item => item.InputValue).ToList();
        var validSortedCalculationResults = calculationResults.Where(item => item.IsCrashing == false);

        if (validSortedCalculationResults.Count() >= 2 && Math.Sign(validSortedCalculationResults.First().Value) !=
            Math.Sign(validSortedCalculationResults.Last().Value))
        {
            return true;
        }

        return false;
    }

    private static (double lowerBound, double upperBound) GetValidBoundsWithOppositeSign(this List<CalculationResult> calculationResults)
    {
        if (calculationResults.IsValidBoundsWithOppositeSignFound())
        {
            var sortedCalculationResults = calculationResults.OrderBy(item => item.InputValue).ToList();
            var validSortedCalculationResults = calculationResults.Where(item => item.IsCrashing == false);
            // The bounds are the largest input with a negative value and the smallest with a
            // positive one. If the sign difference came from a zero value, one filter can be empty
            // and Max or Min throws InvalidOperationException.
            double lowerBound = validSortedCalculationResults.Where(item => item.Value < 0).Max(item => item.InputValue);
            double upperBound = validSortedCalculationResults.Where(item => item.Value > 0).Min(item => item.InputValue);

            return (Math.Min(lowerBound, upperBound), Math.Max(lowerBound, upperBound));
        }

        throw new Exception("Valid Bounds could not be found");
    }

    /// <summary>
    /// Any exception from f is caught and recorded as a crash with a NaN value. A NaN returned
    /// without an exception is recorded as a valid result.
    /// </summary>
    private static CalculationResult TryCalculatingF(Func<double, IRootFindingResult> f, double inputValue)
    {
        bool isCrashing = false;
        double value = double.NaN;

        try
        {
            value = f(inputValue).Value;
        }
        catch
        {
            isCrashing = true;
        }

        return new CalculationResult(inputValue, isCrashing, value);
    }
}
