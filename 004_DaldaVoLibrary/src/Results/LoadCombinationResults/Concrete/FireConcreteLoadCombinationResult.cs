/*
 * Holds the result of one fire load combination for a concrete member. The utilization is read
 * from the designer's fire calculations once, in the constructor, while the design calculations
 * are fetched from the designer on each call. Two imperfection functions, one per axis, are stored
 * and evaluated at a location the caller gives.
 */
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using DaldaVo.Library.V6.Models.LoadCombinations;

namespace DaldaVo.Library.Results.LoadCombinationResults.Concrete;

public class FireConcreteLoadCombinationResult : FireLoadCombinationResult
{
    private readonly BelveZaer _designer;

    internal FireConcreteLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination, FEAResult? firstOrderResult, FEAResult? secondOrderResult, Func<double, double> strongAxisImperfection, Func<double, double> weakAxisImperfection) : base(loadCombination, firstOrderResult, secondOrderResult)
    {
        _designer = designer;

        Utilization = _designer.FireCalculations.GetUtilization();
        // Both imperfection functions are required, and a null one throws ArgumentNullException
        // before the object exists.
        StrongAxisImperfection = strongAxisImperfection ?? throw new ArgumentNullException(nameof(strongAxisImperfection));
        WeakAxisImperfection = weakAxisImperfection ?? throw new ArgumentNullException(nameof(weakAxisImperfection));
    }

    private Func<double, double> StrongAxisImperfection { get; }
    private Func<double, double> WeakAxisImperfection { get; }

    public IEnumerable<IConcreteCalculation> GetDesignEquations()
    {
        return _designer.FireCalculations.GetDesignCalculations();
    }

    public double GetStrongAxisImperfectionAt(double location)
    {
        return StrongAxisImperfection(location);
    }

    public double GetWeakAxisImperfectionAt(double location)
    {
        return WeakAxisImperfection(location);
    }
}
