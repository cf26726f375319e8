/*
 * Finds a strain state of the section whose axial forces balance and whose moment matches the load
 * moment, using exhaustive sampling rather than a root finder. Solve runs once from the
 * constructor and sweeps the top-fiber strain over a grid. For each strain, EvaluateEpsilon scans
 * neutral-axis depths for sign changes of the force sum, bisects each one, and keeps the root
 * whose moment is nearest the load. UpdateBest keeps the best state so far in the public
 * properties, and a bisection on strain then refines it. Every evaluation builds a fresh
 * calculator over a cloned stress-strain object, so no trial state carries over between calls.
 */
using MathNet.Numerics.LinearAlgebra.Double;
using BelveZa.Concrete.BendingMomentCapacity.Library.Exceptions;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.Graphs;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

public class MomentCurvatureService_BruteForce
{
    private readonly ConcreteSection _concreteSection;
    private readonly List<LongitudinalReinforcement> _longitudinalReinforcement;
    private readonly Loads _loads;
    private readonly IStressStrainRelations _stressStrainRelations;
    private readonly double _neutralAxisAngle;
    private readonly TrapezoidalDecomposition _trapezoidalDecomposition;
    private readonly int _epsilonSteps;
    private readonly int _neutralAxisSteps;
    /// <summary>
    /// Set in Solve before any EvaluateEpsilon call, which derives its depth scan range from it.
    /// </summary>
    private double _sectionDepth;
    /// <summary>
    /// False until the first UpdateBest, so the first found result is always stored.
    /// </summary>
    private bool _hasBestResult;

    public MomentCurvatureService_BruteForce(
        ConcreteSection concreteSection,
        List<LongitudinalReinforcement> longitudinalReinforcement,
        Loads loads,
        IStressStrainRelations stressStrainRelations,
        double neutralAxisAngle,
        TrapezoidalDecomposition trapezoidalDecomposition,
        int epsilonSteps = 600,
        int neutralAxisSteps = 400)
    {
        _concreteSection = concreteSection;
        _longitudinalReinforcement = longitudinalReinforcement;
        _loads = loads;
        _stressStrainRelations = stressStrainRelations;
        _neutralAxisAngle = neutralAxisAngle;
        _trapezoidalDecomposition = trapezoidalDecomposition;
        _epsilonSteps = epsilonSteps;
        _neutralAxisSteps = neutralAxisSteps;
        Solve();
    }

    public bool SolutionFound { get; private set; }
    public double EpsilonC { get; private set; }
    public double NeutralAxisDepth { get; private set; }
    public double Curvature { get; private set; }
    public double EI { get; private set; }
    public double ResistingMoment { get; private set; }
    public double ForceResidual { get; private set; }
    public double MomentResidual { get; private set; }

    private void Solve()
    {
        double epsilonCu = _stressStrainRelations.Epsilon_cu;
        // The depth is read once here and drives both the tolerances and the neutral-axis scan
        // range.
        _sectionDepth = BuildCalculator(epsilonCu, epsilonCu).GetTotalRotatedConcreteSectionDepth();
        double loadMoment = _loads.MTotalForEquilibrium;
        // Tolerances scale with the load: a load moment of 1e8 and a depth of 500 give a force
        // tolerance of max(1, 1e8/500*1e-4) = 20 and a moment tolerance of 1e5; a zero load leaves
        // both at 1.
        double forceTolerance = Math.Max(1.0, Math.Abs(loadMoment) / _sectionDepth * 0.0001);
        double momentTolerance = Math.Max(1.0, Math.Abs(loadMoment) * 0.001);
        bool foundAnyRoot = false;
        // Lower refinement bound used until an improving result replaces it with the grid strain
        // just below that result.
        double bracketLow = epsilonCu / (_epsilonSteps * 100.0);
        double previous = epsilonCu / (_epsilonSteps * 100.0);
        for (int i = 1; i <= _epsilonSteps; i++)
        {
            // Quadratic spacing packs samples near zero strain: with 600 steps, i = 1 gives
            // Epsilon_cu/360000 and i = 300 gives Epsilon_cu/4.
            double epsilon = epsilonCu * Math.Pow(i / (double)_epsilonSteps, 2.0);
            EpsilonResult result = EvaluateEpsilon(epsilon);
            if (result.Found)
            {
                foundAnyRoot = true;
                // Only an improving result moves bracketLow, so the refinement starts from the
                // grid interval below the best strain.
                if (UpdateBest(result))
                    bracketLow = previous;
            }
            previous = epsilon;
        }

        if (foundAnyRoot)
        {
            double low = bracketLow;
            // The upper bound mirrors bracketLow about the best strain: bracketLow 0.001 and
            // EpsilonC 0.0012 give high = 0.0014.
            double high = Math.Max(EpsilonC, bracketLow) + (EpsilonC - bracketLow);
            // The bisection takes moment to rise with strain. It stops once the residual is within
            // tolerance, after 100 steps, or when the interval is narrower than Epsilon_cu*1e-13.
            for (int i = 0; i < 100 && Math.Abs(MomentResidual) > momentTolerance; i++)
            {
                double epsilon = (low + high) / 2.0;
                EpsilonResult result = EvaluateEpsilon(epsilon);
                // A strain with no force root is treated as lying below the solution, so the low
                // end moves up.
                if (!result.Found)
                {
                    low = epsilon;
                    continue;
                }

                // Each refined result passes through UpdateBest, so the stored state only improves
                // even when the bisection drifts away from it.
                UpdateBest(result);
                if (result.Moment > loadMoment)
                    high = epsilon;
                else
                    low = epsilon;
                if (Math.Abs(high - low) < epsilonCu * 1e-13)
                    break;
            }
        }

        // Success needs a force root and both residuals inside tolerance; on failure the
        // properties still hold the closest state found.
        SolutionFound = foundAnyRoot && Math.Abs(ForceResidual) < forceTolerance && Math.Abs(MomentResidual) < momentTolerance;
    }

    private EpsilonResult EvaluateEpsilon(double epsilonC)
    {
        // For a depth of 500, depths are scanned from -1000 to 15000.
        double minDepth = -2.0 * _sectionDepth;
        double maxDepth = _sectionDepth * 30.0;
        double loadMoment = _loads.MTotalForEquilibrium;
        var best = new EpsilonResult();
        foreach (double neutralAxisDepth in GetForceEquilibriumNeutralAxes(epsilonC, minDepth, maxDepth))
        {
            var (force, moment) = Evaluate(epsilonC, neutralAxisDepth);
            // When several depths balance force, the one whose moment is closest to the load wins;
            // Found stays false when none exist.
            if (!best.Found || Math.Abs(moment - loadMoment) < Math.Abs(best.Moment - loadMoment))
                best = new EpsilonResult { Found = true, EpsilonC = epsilonC, NeutralAxisDepth = neutralAxisDepth, Force = force, Moment = moment };
        }
        return best;
    }

    private bool UpdateBest(EpsilonResult result)
    {
        double loadMoment = _loads.MTotalForEquilibrium;
        // A result replaces the stored one only with a strictly smaller moment residual; ties keep
        // the earlier result.
        if (_hasBestResult && Math.Abs(result.Moment - loadMoment) >= Math.Abs(MomentResidual))
            return false;

        _hasBestResult = true;
        EpsilonC = result.EpsilonC;
        NeutralAxisDepth = result.NeutralAxisDepth;
        ForceResidual = result.Force;
        MomentResidual = result.Moment - loadMoment;
        ResistingMoment = result.Moment;
        Curvature = result.EpsilonC / result.NeutralAxisDepth;
        // EI is moment over curvature, and 0 when the depth is zero.
        EI = result.NeutralAxisDepth != 0.0 ? result.Moment / (result.EpsilonC / result.NeutralAxisDepth) : 0.0;
        return true;
    }

    private IEnumerable<double> GetForceEquilibriumNeutralAxes(double epsilonC, double neutralAxisMin, double neutralAxisMax)
    {
        var roots = new List<double>();
        double previousDepth = neutralAxisMin;
        double previousForce = Evaluate(epsilonC, previousDepth).Force;
        for (int i = 1; i <= _neutralAxisSteps; i++)
        {
            double depth = neutralAxisMin + (neutralAxisMax - neutralAxisMin) * i / _neutralAxisSteps;
            // A grid point at exactly zero depth moves to 1e-12: with 400 steps over -1000..15000
            // the step is 40, and i = 25 lands on 0.
            if (Math.Abs(depth) < 1e-12)
                depth = 1e-12;
            double currentForce = Evaluate(epsilonC, depth).Force;
            // The NaN tests come first because Math.Sign throws on NaN; a sign change between
            // neighbouring depths brackets a force root.
            if (!double.IsNaN(currentForce) && !double.IsNaN(previousForce) && Math.Sign(currentForce) != Math.Sign(previousForce))
                roots.Add(BisectForceRoot(epsilonC, previousDepth, depth));
            previousDepth = depth;
            previousForce = currentForce;
        }
        return roots;
    }

    private double BisectForceRoot(double epsilonC, double neutralAxisLow, double neutralAxisHigh)
    {
        double forceLow = Evaluate(epsilonC, neutralAxisLow).Force;
        for (int i = 0; i < 60; i++)
        {
            double middle = (neutralAxisLow + neutralAxisHigh) / 2.0;
            double forceMiddle = Evaluate(epsilonC, middle).Force;
            // The low end keeps the sign of its force, so the root stays between the ends; a
            // middle force of exactly zero counts as a sign change and moves the high end.
            if (Math.Sign(forceMiddle) == Math.Sign(forceLow))
            {
                neutralAxisLow = middle;
                forceLow = forceMiddle;
            }
            else
            {
                neutralAxisHigh = middle;
            }
            if (Math.Abs(neutralAxisHigh - neutralAxisLow) < 1e-9)
                break;
        }
        return (neutralAxisLow + neutralAxisHigh) / 2.0;
    }

    private (double Force, double Moment) Evaluate(double epsilonC, double neutralAxisDepth)
    {
        var calculator = BuildCalculator(epsilonC, neutralAxisDepth);
        calculator.OverrideNeutralAxisDepth(neutralAxisDepth);
        // The sum of concrete force, reinforcement force and applied axial load is zero at
        // equilibrium.
        double force = calculator.GetConcreteContribution().Force
            + calculator.GetReinforcementContribution().Sum(item => item.Force)
            + _loads.AxialForce;
        double moment = calculator.GetReactions().MTotal;
        return (force, moment);
    }

    private ConcreteSectionCalculator BuildCalculator(double epsilonC, double neutralAxisDepth)
    {
        // Cloning leaves the injected stress-strain object untouched; each call sets strain and
        // depth on its own copy.
        var stressStrainRelations = _stressStrainRelations.Clone();
        stressStrainRelations.EpsilonAtTop = epsilonC;
        stressStrainRelations.xNeutralAxis = neutralAxisDepth;
        return new ConcreteSectionCalculator(_concreteSection, _longitudinalReinforcement, _loads, _neutralAxisAngle, stressStrainRelations, _trapezoidalDecomposition);
    }

    /// <summary>
    /// Found defaults to false, so a default value means no balanced depth was found.
    /// </summary>
    private struct EpsilonResult
    {
        public bool Found;
        public double EpsilonC;
        public double NeutralAxisDepth;
        public double Force;
        public double Moment;
    }
}
