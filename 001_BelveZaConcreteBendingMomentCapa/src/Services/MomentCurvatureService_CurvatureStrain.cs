/*
 * For a trial curvature, TrySolveAxialEquilibrium first narrows a strain interval and then runs a
 * Brent search to find the top-fiber strain that balances axial force, and reports the moment at
 * that state. GetCurvatureForMomentEquilibrium brackets curvature by halving and doubling. It
 * bisects the edge beyond which no balanced strain exists and hands the bracket to
 * SolveCurvatureInBracket. Every trial writes into the single calculator and its stress-strain
 * object through SetStrainPlane, so results are read only after a final re-solve at the chosen
 * curvature. The tolerances must be set before any axial solve uses them.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Exceptions;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;
using BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

/// <summary>
/// Solves the section in the epsilon/curvature plane.
///
/// For a fixed curvature the top-fiber strain is found from axial force
/// equilibrium; the moment at that state is then compared with the load
/// moment and the curvature is solved so that both are in equilibrium.
/// </summary>
public class MomentCurvatureService_CurvatureStrain : IMomentCurvatureService
{
    /// <summary>
    /// Assigned in GetCurvatureForMomentEquilibrium before its first axial solve; zero until then.
    /// </summary>
    private double _forceTolerance;
    private double _momentTolerance;
    /// <summary>
    /// Curvature of the most recent successful axial solve, not necessarily the largest one; used
    /// by the fallback.
    /// </summary>
    private double _lastFeasibleCurvature;
    private bool _hasFeasibleCurvature;

    public MomentCurvatureService_CurvatureStrain(
        ConcreteSection concreteSection,
        List<LongitudinalReinforcement> longitudinalReinforcement,
        Loads loads,
        IStressStrainRelations stressStrainRelations,
        double neutralAxisAngle,
        TrapezoidalDecomposition trapezoidalDecomposition)
    {
        Loads = loads;
        // The clone is the instance handed to the calculator below, so SetStrainPlane changes the
        // calculator's strain state without touching the caller's object.
        StressStrainRelations = stressStrainRelations.Clone();
        ConcreteSectionCalculator = new ConcreteSectionCalculator(
            concreteSection,
            longitudinalReinforcement,
            loads,
            neutralAxisAngle,
            StressStrainRelations,
            trapezoidalDecomposition);

        double curvature = GetCurvatureWithFallBacks();
        // The last curvature Brent evaluated need not be the returned one, so the strain plane is
        // rebuilt at the answer before EpsilonC, Curvature and EI are read from the calculator.
        TrySolveAxialEquilibrium(curvature, out _);
        EpsilonC = GetEpsilonC(ConcreteSectionCalculator);
        Curvature = GetCurvature(ConcreteSectionCalculator);
        EI = GetEI(ConcreteSectionCalculator);
    }

    private Loads Loads { get; }
    private IStressStrainRelations StressStrainRelations { get; }

    public ConcreteSectionCalculator ConcreteSectionCalculator { get; }
    public double EI { get; }
    public double Curvature { get; }
    public double EpsilonC { get; }

    private double GetEI(ConcreteSectionCalculator concreteSectionCalculator)
    {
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

    private double GetCurvatureForMomentEquilibrium()
    {
        double sectionDepth = ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth();
        double loadMoment = Loads.MTotalForEquilibrium;
        _forceTolerance = Math.Max(1.0, Math.Abs(loadMoment) / sectionDepth * 1e-4);
        _momentTolerance = Math.Max(1.0, Math.Abs(loadMoment) * 1e-3);

        // The starting curvature puts Epsilon_cu at the top with the neutral axis at full depth:
        // 0.0035 over a depth of 500 gives 7e-6.
        double curvatureLow = StressStrainRelations.Epsilon_cu / sectionDepth;
        double curvatureHigh = curvatureLow;

        bool lowFeasible = TrySolveAxialEquilibrium(curvatureHigh, out double lowMoment);
        // Halves curvature, up to 100 times, until a balanced state with moment below the load
        // exists; that curvature becomes the lower bracket end.
        for (int i = 0; i < 100 && (!lowFeasible || lowMoment >= loadMoment); i++)
        {
            curvatureHigh *= 0.5;
            lowFeasible = TrySolveAxialEquilibrium(curvatureHigh, out lowMoment);
        }
        if (!lowFeasible) throw new EquilibriumException("No force-balanced state found for any curvature");

        curvatureLow = curvatureHigh;
        curvatureHigh *= 2.0;
        // Doubles the upper end while it stays balanced and below the load moment; the first
        // balanced curvature reaching the load closes the bracket.
        for (int i = 0; i < 100; i++)
        {
            bool highFeasible = TrySolveAxialEquilibrium(curvatureHigh, out double highMoment);
            if (highFeasible)
            {
                if (highMoment >= loadMoment)
                    return SolveCurvatureInBracket(curvatureLow, curvatureHigh);
                curvatureLow = curvatureHigh;
                curvatureHigh *= 2.0;
                continue;
            }

            // Once doubling reaches a curvature with no balanced strain, bisection finds the
            // largest balanced one. If its moment still falls short of the load, the exception
            // below follows.
            double feasibleCurvature = GetCapacityFrontier(curvatureLow, curvatureHigh);
            bool feasibleFrontier = TrySolveAxialEquilibrium(feasibleCurvature, out double frontierMoment) && frontierMoment >= loadMoment;
            if (feasibleFrontier)
                return SolveCurvatureInBracket(curvatureLow, feasibleCurvature);
            break;
        }

        throw new EquilibriumException("A solution with force and moment equilibrium could not be found");
    }

    private double GetCurvatureWithFallBacks()
    {
        try
        {
            return GetCurvatureForMomentEquilibrium();
        }
        catch (EquilibriumException)
        {
            // Falls back to the last balanced curvature; if no axial solve ever succeeded, the
            // original exception propagates.
            if (_hasFeasibleCurvature) return _lastFeasibleCurvature;
            throw;
        }
    }

    private double SolveCurvatureInBracket(double curvatureLow, double curvatureHigh)
    {
        // Convergence is 1e-9 relative to the upper curvature, with epsilonTol as a floor; if
        // Brent fails, the upper end, whose moment reached the load, is returned.
        double convergence = Math.Max(curvatureHigh, epsilonTol) * 1e-9;
        return BrentSolver.TryFindRoot(CalculateDifferenceInMomentCapacityToMomentLoad, curvatureLow, curvatureHigh, convergence, maxIterations: 100, acceptableRootLimit: _momentTolerance, out double curvatureSolution)
            ? curvatureSolution
            : curvatureHigh;
    }

    private double GetCapacityFrontier(double feasibleCurvature, double infeasibleCurvature)
    {
        // Stops after 60 halvings or when the gap is below 1e-9 of the balanced curvature; the
        // balanced side is returned.
        for (int i = 0; i < 60 && infeasibleCurvature - feasibleCurvature > feasibleCurvature * 1e-9; i++)
        {
            double middle = (feasibleCurvature + infeasibleCurvature) / 2.0;
            if (TrySolveAxialEquilibrium(middle, out _))
                feasibleCurvature = middle;
            else
                infeasibleCurvature = middle;
        }
        return feasibleCurvature;
    }

    private bool TrySolveAxialEquilibrium(double curvature, out double moment)
    {
        double epsilonLow = epsilonTol;
        double epsilonHigh = StressStrainRelations.Epsilon_cu;
        try
        {
            (epsilonLow, epsilonHigh) = RootFindingIntervals.FindLowestIntervalWithAtleastOneRoot(
                epsilonTop => CalculateDifferenceInForceReactionToAxialLoad(curvature, epsilonTop),
                epsilonLow,
                epsilonHigh);
        }
        catch (Exception)
        {
            moment = double.NaN;
            return false;
        }

        // Brent works to 1e-8 in strain and accepts a force residual within _forceTolerance.
        bool feasible = BrentSolver.TryFindRoot(
            epsilonTop => CalculateDifferenceInForceReactionToAxialLoad(curvature, epsilonTop),
            epsilonLow,
            epsilonHigh,
            accuracy: 1e-8,
            maxIterations: 100,
            acceptableRootLimit: _forceTolerance,
            out double epsilonTopSolution);

        if (!feasible)
        {
            moment = double.NaN;
            return false;
        }

        // Re-applies the solved strain, since Brent's last evaluation need not be at the root; the
        // moment is then read from that state.
        SetStrainPlane(curvature, epsilonTopSolution);
        moment = ConcreteSectionCalculator.GetReactions().MTotal;
        _hasFeasibleCurvature = true;
        _lastFeasibleCurvature = curvature;
        return true;
    }

    private IRootFindingResult CalculateDifferenceInMomentCapacityToMomentLoad(double curvature)
    {
        if (!TrySolveAxialEquilibrium(curvature, out double moment))
            return new DifferenceInMomentCapacityToMomentLoad(ConcreteSectionCalculator, double.MaxValue, double.NaN);

        double momentDifference = moment - Loads.MTotalForEquilibrium;
        double axialForce = GetAxialForce();
        return new DifferenceInMomentCapacityToMomentLoad(ConcreteSectionCalculator, momentDifference, axialForce);
    }

    private IRootFindingResult CalculateDifferenceInForceReactionToAxialLoad(double curvature, double epsilonTop)
    {
        SetStrainPlane(curvature, epsilonTop);
        return new DifferenceInForceReactionToAxialLoad(StressStrainRelations, GetAxialForce());
    }

    private void SetStrainPlane(double curvature, double epsilonTop)
    {
        // Strain is clamped to [epsilonTol, Epsilon_cu]. Depth is strain over curvature: 0.002 /
        // 4e-6 = 500.
        double epsilon = Math.Min(Math.Max(epsilonTop, epsilonTol), StressStrainRelations.Epsilon_cu);
        double neutralAxisDepth = epsilon / curvature;
        StressStrainRelations.EpsilonAtTop = epsilon;
        StressStrainRelations.xNeutralAxis = neutralAxisDepth;
        ConcreteSectionCalculator.OverrideNeutralAxisDepth(neutralAxisDepth);
    }

    private double GetAxialForce()
    {
        double concrete = ConcreteSectionCalculator.GetConcreteContribution().Force;
        double reinforcement = ConcreteSectionCalculator.GetReinforcementContribution().Sum(item => item.Force);
        double axial = Loads.AxialForce;
        // The sum is zero when internal forces balance the applied axial load.
        return concrete + reinforcement + axial;
    }

    /// <summary>
    /// Smallest top strain used, both as the lower search bound and in the clamp.
    /// </summary>
    private static double epsilonTol = 1e-10;
}
