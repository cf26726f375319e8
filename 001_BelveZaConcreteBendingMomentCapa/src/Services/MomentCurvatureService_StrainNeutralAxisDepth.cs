/*
 * Solves for the top-fiber strain alone: each trial builds a fresh calculator with that strain and
 * reports the moment difference to the load together with the force imbalance.
 * GetConcreteSectionCalculator narrows a strain interval and runs Brent on the moment difference,
 * and accepts the root only if the equilibrium validator passes. The constructor wraps this in
 * fallbacks: first the state at the crushing strain, then the state at zero axial load. Trials
 * with the constructor's loads are memoized by strain. GetMomentCurvatureValues and GetMNPoints
 * sweep strain and axial load through the uncached overload.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Exceptions;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.Graphs;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;
using BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

public class MomentCurvatureService_StrainNeutralAxisDepth : IMomentCurvatureService
{
    private ConcreteSection ConcreteSection { get; }
    private List<LongitudinalReinforcement> LongitudinalReinforcement { get; }
    private Loads Loads { get; }
    /// <summary>
    /// Not cloned here; each trial clones it before setting a strain.
    /// </summary>
    private IStressStrainRelations StressStrainRelations { get; }
    private double NeutralAxisAngle { get; }
    private readonly TrapezoidalDecomposition _trapezoidalDecomposition;

    public double EI { get; }
    public ConcreteSectionCalculator ConcreteSectionCalculator { get; }
    public double Curvature { get; }
    public double EpsilonC { get; }

    /// <summary>
    /// Keyed by strain text and used only with the constructor's loads; never cleared, so it grows
    /// with each distinct strain tried.
    /// </summary>
    Dictionary<string, IRootFindingResult> memoizationCache = new Dictionary<string, IRootFindingResult>();

    public MomentCurvatureService_StrainNeutralAxisDepth(
        ConcreteSection concreteSection,
        List<LongitudinalReinforcement> longitudinalReinforcement,
        Loads loads,
        IStressStrainRelations stressStrainRelations,
        double neutralAxisAngle,
        TrapezoidalDecomposition trapezoidalDecomposition)
    {
        ConcreteSection = concreteSection;
        LongitudinalReinforcement = longitudinalReinforcement;
        Loads = loads;
        StressStrainRelations = stressStrainRelations;
        NeutralAxisAngle = neutralAxisAngle;
        _trapezoidalDecomposition = trapezoidalDecomposition;

        // Runs after all fields are assigned because every trial reads them; EI, EpsilonC and
        // Curvature all come from the returned calculator.
        ConcreteSectionCalculator = GetConcreteSectionCalculatorWithFallBacks();
        EI = GetEI(ConcreteSectionCalculator);
        EpsilonC = GetEpsilonC(ConcreteSectionCalculator);
        Curvature = GetCurvature(ConcreteSectionCalculator);
    }

    public MomentCurvatureGraph GetMomentCurvatureValues(Loads? loads = null)
    {
        MomentCurvatureGraph result = new MomentCurvatureGraph();
        // Strain steps by 0.0001 from 1e-10 up to Epsilon_cu; for 0.0035 that is about 35 points.
        var epsilonCMin = epsilonTol;
        double incremental = 0.0001;
        double epsilonCMax = StressStrainRelations.Epsilon_cu;

        for (double epsilonC = epsilonCMin; epsilonC <= epsilonCMax; epsilonC += incremental)
        {
            // Goes through the uncached overload; when no loads are passed, the constructor's
            // loads are used.
            var findResult = CalculateDifferenceInMomentCapacityToMomentLoad(epsilonC, loads ?? Loads) as DifferenceInMomentCapacityToMomentLoad;
            if (findResult == null) continue;

            // Points whose force imbalance rounds to 100 or more in size, either sign, are dropped.
            if (Math.Abs(Math.Round(findResult.ForceDifference, 0)) >= 100) continue;
            var moment = findResult.ConcreteSectionCalculator.GetReactions().MTotal;
            // Moments of 100 or less are dropped as well.
            if (moment <= 100) continue;

            // Each point keeps the moment, the top strain and the calculator's neutral-axis depth.
            MomentCurvaturePoint momentCurvaturePoint = new MomentCurvaturePoint(moment, epsilonC, findResult.ConcreteSectionCalculator.GetNeutralAxisDepth());
            result.Add(momentCurvaturePoint);
        }
        return result;
    }

    public List<MNPoint> GetMNPoints()
    {
        var excentricities = new List<double>();
        // 101 values from 0 to 1e7 in steps of 1e5.
        int excentricityMax = (int)1e7;
        int excentricityIncremental = 100000;
        for (int m = 0; m <= excentricityMax; m += excentricityIncremental) excentricities.Add(m);

        var outputPoints = new List<MNPoint>();
        for (int c = 0; c < excentricities.Count; c++)
        {
            // Each value, negated, goes into the first Loads argument, the position that receives
            // 0 in the zero-normal-force fallback; the moments and the load-angle flag are copied.
            var loads = new Loads(
                -excentricities[c],
                Loads.MX,
                Loads.MY,
                Loads.IsDefaultLoadAngleMxPositive
            );
            var momentCurvature = GetMomentCurvatureValues(loads);
            // Curves with no points, or with a peak of 100 or less, are skipped; each kept point
            // stores the peak moment, the value and the moment at yield.
            if (!momentCurvature.Any()) continue;

            var max = momentCurvature.Max(item => item.Moment);
            if (max <= 100) continue;
            var momentYield = momentCurvature.GetMomentAtYield();
            outputPoints.Add(new MNPoint(max, excentricities[c], momentYield));
        }

        return outputPoints;
    }

    private double GetEI(ConcreteSectionCalculator concreteSectionCalculator)
    {
        // Moment divided by curvature, where curvature is top strain over neutral-axis depth.
        return concreteSectionCalculator.GetReactions().MTotal / GetCurvature(concreteSectionCalculator);
    }

    private double GetCurvature(ConcreteSectionCalculator concreteSectionCalculator)
    {
        return GetEpsilonC(concreteSectionCalculator) / concreteSectionCalculator.GetNeutralAxisDepth();
    }

    private double GetEpsilonC(ConcreteSectionCalculator concreteSectionCalculator)
    {
        return concreteSectionCalculator.StressStrainRelations.EpsilonAtTop;
    }

    private ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        var epsilonCMin = epsilonTol;
        var epsilonCMax = StressStrainRelations.Epsilon_cu;

        try
        {
            (epsilonCMin, epsilonCMax) = RootFindingIntervals.FindLowestIntervalWithAtleastOneRoot(
                CalculateDifferenceInMomentCapacityToMomentLoad, epsilonCMin, epsilonCMax);
        }
        catch (Exception)
        {
            throw new EquilibriumException("Limits containing a solution with force and moment equilibrium could not be found");
        }

        // Brent works to 1e-8 in strain and accepts a moment residual within 10.
        bool foundEpsilonC = BrentSolver.TryFindRoot(
            CalculateDifferenceInMomentCapacityToMomentLoad,
            epsilonCMin,
            epsilonCMax,
            accuracy: 1e-8, maxIterations: 100, acceptableRootLimit: 10,
            out var epsilonC);

        if (foundEpsilonC)
        {
            // This re-evaluation hits the cache and returns the calculator built at the root
            // strain, which then has to pass the validator.
            var result = CalculateDifferenceInMomentCapacityToMomentLoad(epsilonC);
            var calc = ((DifferenceInMomentCapacityToMomentLoad)result).ConcreteSectionCalculator;
            bool isValidResults = calc.GetEquilibriumValidator().IsValidResults();
            if (isValidResults) return calc;
        }
        throw new EquilibriumException("A solution with force and moment equilibrium could not be found");
    }

    private ConcreteSectionCalculator GetConcreteSectionCalculatorWithFallBacks()
    {
        try
        {
            return GetConcreteSectionCalculator();
        }
        catch (EquilibriumException)
        {
            // First fallback: the state at the crushing strain Epsilon_cu, accepted when force
            // equilibrium alone is valid.
            var resultConcreteSectionCalculated = (DifferenceInMomentCapacityToMomentLoad)CalculateDifferenceInMomentCapacityToMomentLoad(StressStrainRelations.Epsilon_cu);
            ConcreteSectionCalculator concreteSectionCalculator = resultConcreteSectionCalculated.ConcreteSectionCalculator;

            if (concreteSectionCalculator.GetEquilibriumValidator().IsValidForce())
            {
                return concreteSectionCalculator;
            }

            // Second fallback drops the applied axial force, so the returned calculator then
            // belongs to loads that differ from Loads.
            var loadsWithZeroNormalForce = new Loads(0, Loads.MX, Loads.MY, Loads.IsDefaultLoadAngleMxPositive);
            var resultWithZeroNormalForce = (DifferenceInMomentCapacityToMomentLoad)CalculateDifferenceInMomentCapacityToMomentLoad(StressStrainRelations.Epsilon_cu, loadsWithZeroNormalForce);
            ConcreteSectionCalculator calculatorWithZeroNormalForce = resultWithZeroNormalForce.ConcreteSectionCalculator;

            if (calculatorWithZeroNormalForce.GetEquilibriumValidator().IsValidForce())
            {
                return calculatorWithZeroNormalForce;
            }

            // A plain Exception, not EquilibriumException, so callers catching only that type do
            // not catch it.
            throw new Exception("A solution with force and moment equilibrium could not be found, and fall back methods failed.");
        }
    }

    private IRootFindingResult CalculateDifferenceInMomentCapacityToMomentLoad(
    double epsilonC,
    Loads loads)
    {
        // Only the top strain is set on the clone; the neutral axis is left to the calculator.
        var stressStrainRelations = StressStrainRelations.Clone();
        stressStrainRelations.EpsilonAtTop = epsilonC;
        var calculator = new ConcreteSectionCalculator(
            ConcreteSection,
            LongitudinalReinforcement,
            loads,
            NeutralAxisAngle,
            stressStrainRelations,
            _trapezoidalDecomposition
        );

        var reaction = calculator.GetReactions();

        // The moment difference is the root-finding target, and the force sum travels with it for
        // validation and filtering.
        double momentDifference = reaction.MTotal - loads.MTotalForEquilibrium;
        double forceConcrete = calculator.GetConcreteContribution().Force;
        double forceLongitudinalReinforcement = calculator.GetReinforcementContribution().Sum(item => item.Force);
        double axialForce = loads.AxialForce;
        double axialForceOnEquilibrium = forceConcrete + forceLongitudinalReinforcement + axialForce;

        var rootFindingResult = new DifferenceInMomentCapacityToMomentLoad(
            calculator,
            momentDifference,
            axialForceOnEquilibrium);

        return rootFindingResult;
    }
    private IRootFindingResult CalculateDifferenceInMomentCapacityToMomentLoad(double epsilonC)
    {
        // The key joins the method name and the strain's default string form, so equal strains
        // share one entry.
        var methodCall = $"{nameof(CalculateDifferenceInMomentCapacityToMomentLoad)}_{epsilonC}";
        if (memoizationCache.ContainsKey(methodCall)) return memoizationCache[methodCall];

        var rootFindingResult = CalculateDifferenceInMomentCapacityToMomentLoad(epsilonC, Loads);
        memoizationCache[methodCall] = rootFindingResult;
        return rootFindingResult;
    }

    /// <summary>
    /// Smallest top strain used, as the lower bound for the search and the sweep.
    /// </summary>
    private static double epsilonTol = 1e-10;
}
