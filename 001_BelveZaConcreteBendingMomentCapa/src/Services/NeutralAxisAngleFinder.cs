/*
 * Finds the neutral axis angle at which the section's resultant reaction points along the load
 * angle. The constructor stores the inputs and runs the search right away, so every finder that is
 * built already holds a ConcreteSectionCalculator and its angle. The search brackets angles around
 * Loads.LoadAngle with intervals of growing width and hands a residual function to BrentSolver.
 * Each residual evaluation builds a new ConcreteSectionCalculator at the trial angle, measures
 * reaction angle minus load angle wrapped into [-180, 180], and caches the result by angle.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Logger;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;
using BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services
{
    internal class NeutralAxisAngleFinder
    {
        private TrapezoidalDecomposition _trapezoidalDecomposition;
        private MethodCallLoggingModel? parentMethodCall = null;
        /// <summary>
        /// Keyed by method name plus the angle's text form, so only exactly equal doubles hit. It
        /// is never cleared, so it grows with each distinct trial angle over the finder's life.
        /// </summary>
        private Dictionary<string, IRootFindingResult> memoizationCache = new Dictionary<string, IRootFindingResult>();

        internal NeutralAxisAngleFinder(
            ConcreteSection concreteSection,
            List<LongitudinalReinforcement> longitudinalReinforcement,
            Loads loads,
            IStressStrainRelations stressStrainRelations,
            TrapezoidalDecomposition trapezoidalDecomposition,
            MethodCallLoggingModel? parentMethodCall)
        {
            ConcreteSection = concreteSection;
            LongitudinalReinforcement = longitudinalReinforcement;
            Loads = loads;
            StressStrainRelations = stressStrainRelations;
            _trapezoidalDecomposition = trapezoidalDecomposition;
            this.parentMethodCall = parentMethodCall;
            // If no interval yields a root, the exception from the search escapes the constructor,
            // so no finder exists without a result.
            SetCalculationResults();
            if (ConcreteSectionCalculator == null)
                throw new ArgumentNullException();
        }

        private ConcreteSection ConcreteSection { get; }
        private List<LongitudinalReinforcement> LongitudinalReinforcement { get; }
        private Loads Loads { get; }
        private IStressStrainRelations StressStrainRelations { get; }
        internal ConcreteSectionCalculator ConcreteSectionCalculator { get; private set; }
        internal double NeutralAxisAngleInDegrees { get; private set; }

        internal void SetCalculationResults()
        {
            ConcreteSectionCalculator = GetConcreteSectionCalculator();
            NeutralAxisAngleInDegrees = ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees();
        }


        /// <summary>
        /// Finds the neutral axis angle θ_n that puts the resultant on the load ray.
        /// The search runs over intervals of increasing width around the load angle,
        /// never reaching 90° away from it.
        /// </summary>
        internal ConcreteSectionCalculator GetConcreteSectionCalculator()
        {
            double concreteSectionAngle = Double.NaN;
            // Half-widths in degrees, tried in order. For example, a load angle of 30 first tries
            // [25, 35], then [15, 45], and ends at [-59, 119]. Capping at 89 keeps both ends short
            // of 90° from the load.
            List<double> intervalWidths = new List<double> { 5, 15, 30, 45, 60, 75, 89 };
            bool foundRoot = false;

            foreach (double intervalWidth in intervalWidths)
            {
                double lowerBound = Loads.LoadAngle - intervalWidth;
                double upperBound = Loads.LoadAngle + intervalWidth;

                // When this returns false, the loop moves on to the next wider interval. Only
                // after every width fails does the method throw.
                foundRoot = BrentSolver.TryFindRoot(
                    CalculateDifferenceInReactionToLoadResultingAngle,
                    lowerBound,
                    upperBound,
                    0.01,
                    100,
                    0.05,
                    out concreteSectionAngle);

                if (foundRoot)
                {
                    // Re-evaluating at the root reuses the cached result when that exact angle was
                    // already tried; otherwise a new calculator is built. The cast holds because
                    // the residual function always returns this type.
                    ConcreteSectionCalculator concreteSectionCalculator =
                        ((DifferenceInMomentCapacityAngleToMomentLoadAngle)CalculateDifferenceInReactionToLoadResultingAngle(concreteSectionAngle)).ConcreteSectionCalculator;
                    return concreteSectionCalculator;
                }
            }
            throw new Exception("Could not find a root within the limits");
        }

        private IRootFindingResult CalculateDifferenceInReactionToLoadResultingAngle(double NAAng)
        {
            string cacheKey = $"{nameof(CalculateDifferenceInReactionToLoadResultingAngle)}_{NAAng}";
            if (memoizationCache.ContainsKey(cacheKey))
                return memoizationCache[cacheKey];

            // Create detailed logging for this method call
            string methodCallName = $"{nameof(CalculateDifferenceInReactionToLoadResultingAngle)}_{NAAng}";
            // Logging runs only on cache misses, so each distinct angle is logged once and nested
            // under parentMethodCall when one was supplied.
            var methodCall = LoggerProvider.Instance.LogMethodCall(methodCallName, nameof(NeutralAxisAngleFinder));

            // Register as nested call if we have a parent
            parentMethodCall?.AddNestedCall(methodCall);

            ConcreteSectionCalculator calculator = new ConcreteSectionCalculator(ConcreteSection, LongitudinalReinforcement, Loads, NAAng, StressStrainRelations, _trapezoidalDecomposition, methodCall);
            Reaction reaction = calculator.GetReactions();

            // Example: a reaction at 350 and a load at 10 give -340, which normalizes to 20. This
            // keeps the residual continuous across the 0/360 seam, so Brent's method does not see
            // a false sign change.
            double differenceInReactionAngleToLoadAngle = reaction.ReactionAngle - Loads.LoadAngle;
            differenceInReactionAngleToLoadAngle = NormalizeAngle(differenceInReactionAngleToLoadAngle);

            DifferenceInMomentCapacityAngleToMomentLoadAngle differenceInReactionToLoad =
                new DifferenceInMomentCapacityAngleToMomentLoadAngle(calculator, differenceInReactionAngleToLoadAngle);

            memoizationCache[cacheKey] = differenceInReactionToLoad;
            return differenceInReactionToLoad;
        }

        private double NormalizeAngle(double angle)
        {
            // Normalize angle to range [-180, 180]
            angle = angle % 360;
            // C# % keeps the sign of the dividend, e.g. -370 % 360 = -10. Values therefore start
            // in (-360, 360), and one 360 correction brings them into [-180, 180].
            if (angle > 180)
            {
                angle -= 360;
            }
            else if (angle < -180)
            {
                angle += 360;
            }
            return angle;
        }
    }
}
