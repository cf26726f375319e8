using MathNet.Numerics.RootFinding;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

public class MomentCurvatureService
{
    /// <summary>
    /// Cached results; each is computed once and never reset, so changing inputs requires a new
    /// service instance.
    /// </summary>
    private double? _epsilonC = null;
    private double? _curvature = null;
    private double? _EI = null;
    private ConcreteSectionCalculator? _concreteSectionCalculator = null;
    /// <summary>
    /// Static and shared by all instances, so concurrent or interleaved solves overwrite each
    /// other's log.
    /// </summary>
    internal static string ConsoleText = "";

    public MomentCurvatureService(ConcreteSection concreteSection, 
        List<LongitudinalReinforcement> longitudinalReinforcement, 
        Loads loads, 
        IStressStrainRelations stressStrainRelations, 
        double neutralAxisAngle)
    {
        ConcreteSection = concreteSection;
        LongitudinalReinforcement = longitudinalReinforcement;
        Loads = loads;
        StressStrainRelations = stressStrainRelations;
        NeutralAxisAngle = neutralAxisAngle;
    }

    private ConcreteSection ConcreteSection { get; }
    private List<LongitudinalReinforcement> LongitudinalReinforcement { get; }
    private Loads Loads { get; }
    private IStressStrainRelations StressStrainRelations { get; }
    private double NeutralAxisAngle { get; }

    public ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        // The calculator is a side effect of FindEpsilonC and holds whichever strain was evaluated
        // last.
        if (_concreteSectionCalculator == null) FindEpsilonC();
        return _concreteSectionCalculator!;
    }

    public double GetEI()
    {
        if (!_EI.HasValue)
        {
            double curvature = GetCurvature();
            // Relies on GetCurvature having run FindEpsilonC, whose final evaluation leaves the
            // calculator at the solved strain.
            Reaction reaction = _concreteSectionCalculator!.GetReactions();
            _EI = reaction.MTotal / curvature;
        }
        return _EI!.Value;
    }

    public double GetCurvature()
    {
        if (!_curvature.HasValue)
        {
            double epsilonC = FindEpsilonC();
            double neutralAxisDepth = GetConcreteSectionCalculator().GetNeutralAxisDepth();
            // Curvature as edge strain over neutral axis depth; example: 0.0035 / 0.2 m = 0.0175
            // per m.
            _curvature = epsilonC / neutralAxisDepth;
        }
        return _curvature!.Value;
    }

    /// <summary>
    /// Find epsilonC by root finding with Brent's method until moment capacity is the same as input.
    /// </summary>
    public double FindEpsilonC()
    {
        if (!_epsilonC.HasValue)
        {
            ConsoleText = "";
            // A tiny positive lower bound avoids zero strain, where the neutral axis depth and
            // curvature would be degenerate.
            double lowerBound = epsilonTol; 
            double upperBound = StressStrainRelations.Epsilon_cu;
            double epsilonCuCalc;
            bool rootFound = Brent.TryFindRoot(
                CalculateDifferenceInMomentCapacityToMomentLoad, 
                lowerBound,
                upperBound, 
                1e-8, 
                100, 
                out epsilonCuCalc);
            if (rootFound)
            {
                _epsilonC = epsilonCuCalc;
            }
            else
            {
                // Brent failed, usually because the difference has the same sign at both bounds;
                // each bound is evaluated to pick a conservative limit.
                double valueAtLowerBound = CalculateDifferenceInMomentCapacityToMomentLoad(lowerBound);
                double valueAtUpperBound = CalculateDifferenceInMomentCapacityToMomentLoad(upperBound);
                if (valueAtLowerBound < 0 && valueAtUpperBound < 0)
                {
                    // Following the Timoshenko theory it holds that moment at the upper bound is larger or equal to moment at lower bound.
                    // Therefore if difference between moment at upperbound and load moment is less than 0 it implies that it holds for lower bound, and thereby all values in range [lowerBound, upperBound].
                    // The result of of using upperbound is therefore used as it will be the most conservative.
                    _epsilonC = upperBound;
                }
                else if (valueAtLowerBound > 0 && valueAtUpperBound > 0)
                {
                    // Following the Timoshenko theory it holds that moment at the upper bound is larger or equal to moment at lower bound.
                    // Therefore if difference between moment at upperbound and load moment is greater than 0 this implies that it holds for upper bound, and thereby all values in range [lowerBound, upperBound]
                    // The result of of using lower bound is therefore used as it will be the most conservative.
                    _epsilonC = lowerBound;
                }
            }
            // Re-evaluates at the chosen strain so the cached calculator and EpsilonAtTop match
            // the result rather than the last Brent trial point.
            CalculateDifferenceInMomentCapacityToMomentLoad((double)_epsilonC!);
        }
        return _epsilonC!.Value;
    }

    /// <summary>
    /// Mutates the shared stress-strain object's EpsilonAtTop and replaces the cached calculator on
    /// every call; positive result means capacity exceeds the load.
    /// </summary>
    private double CalculateDifferenceInMomentCapacityToMomentLoad(double epsilonC)
    {
        StressStrainRelations.EpsilonAtTop = epsilonC;
        _concreteSectionCalculator = new ConcreteSectionCalculator(ConcreteSection, 
            LongitudinalReinforcement,
            Loads, 
            NeutralAxisAngle, 
            StressStrainRelations);
        double neutralAxisDepth = _concreteSectionCalculator.GetNeutralAxisDepth();
        double difference = _concreteSectionCalculator.GetReactions().MTotal - Loads.MTotal;
        
        ConsoleText +=
          $"x = {neutralAxisDepth} - Epsilon_C = {epsilonC} - Moment diff = {difference} \n";
        
        return difference;
    }

    private static double epsilonTol = 0.0000000001;
}
