/*
 * Computes first- and second-order sectional forces for one concrete column, choosing between a
 * nominal-stiffness path and an iterative general-method path from the column's buckling settings
 * and the requested stiffness type (ULS, SLS, ALS or Fire). Every path starts from an uncracked
 * first-order analysis, derives buckling lengths or imperfections from those forces, and then runs
 * a dedicated calculator built on the same shared FEA adapter. Fire runs can add a pre-fire
 * imperfection, taken as the long-term minus short-term deflections and rotations, and a
 * thermal-expansion imperfection. BuildModel must run first so the stored minimum node count is
 * passed to every calculator created later. Results are packaged into concrete result objects,
 * with optional shrinkage deflections and, for ULS and Fire, design shear forces.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Imperfections;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Concrete;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Settings;
using Exceptionless;

namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    internal class ConcreteSectionalForceCalculator
    {
        /// <summary>
        /// Convergence tolerance for the general-method loop, compared against the relative change
        /// in the maximum total bending moment between iterations (0.01 means 1 %).
        /// </summary>
        private double SecondOrderError { get; } = 0.01;
        private readonly ConcreteDesignShearForceCalculator _designShearForceCalculator;
        private readonly ConcreteSectionalForceCalculatorWithUncrackedStiffness _uncrackedSectionalForceCalculator;
        private readonly MelsaBexConcreteAdapter _feaAdapter;
        private readonly ConcreteImperfectionCalculator _imperfectionCalculator;

        /// <summary>
        /// One FEA adapter is created here and shared with the uncracked and imperfection
        /// calculators and with every calculator built later in this class, so they all work on the
        /// same column model.
        /// </summary>
        internal ConcreteSectionalForceCalculator(ConcreteColumn column)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            _designShearForceCalculator = new ConcreteDesignShearForceCalculator(Column);
            _feaAdapter = new MelsaBexConcreteAdapter(Column);
            _uncrackedSectionalForceCalculator = new ConcreteSectionalForceCalculatorWithUncrackedStiffness(_feaAdapter, column);
            _imperfectionCalculator = new ConcreteImperfectionCalculator(column, _feaAdapter);
            // Replaces the static logger list, so a new instance discards loggers from earlier
            // runs; each general-method run then appends its own logger.
            LoggerService.Loggers = new List<Logger>();
        }

        internal ConcreteColumn Column { get; }
        /// <summary>
        /// Stays 0 until BuildModel sets it; every per-call calculator and buckling-length
        /// calculator is built with this value.
        /// </summary>
        private int MinNodesBetweenSupports { get; set; }

        /// <summary>
        /// Linear first-order analysis with uncracked stiffness and no extra imperfections; every
        /// other path in this class starts from this result. It is labelled SLS, so no design shear
        /// forces are added to it.
        /// </summary>
        internal ConcreteSectionalForcesResults CalculateSectionalForcesUncracked(IEnumerable<Load> loads, CancellationToken cancellationToken)
        {
            SectionalForcesResults firstOrderResult = _uncrackedSectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken, null);
            return ConvertResult(firstOrderResult, null, ConcreteStiffness.SLS);
        }

        /// <summary>
        /// Fire runs read the fire buckling settings and all other stiffness types read the general
        /// ones. Only GeneralMethod and NominalStiffness are handled; any other method throws.
        /// </summary>
        internal ConcreteSecondOrderSectionalForceResults CalculateConcreteSectionalSecondOrderForces(IEnumerable<Load> loads, double longTermRatio,
            ImperfectionModel imperfection, ConcreteStiffness stiffnessType, CancellationToken cancellationToken)
        {
            var concreteBuckling = Column.BucklingSettings.General;
            if (stiffnessType == ConcreteStiffness.Fire)
                concreteBuckling = Column.BucklingSettings.Fire;

            switch (concreteBuckling.BucklingMethod)
            {
                case ConcreteBucklingMethod.GeneralMethod:
                    return CalculateWithVariableStiffness(loads, longTermRatio, imperfection, stiffnessType, cancellationToken);
                case ConcreteBucklingMethod.NominalStiffness:
                    return CalculateWithNominalStiffness(loads, longTermRatio, imperfection, stiffnessType, cancellationToken);
                default:
                    throw new Exception("Invalid concrete buckling method");
            }
        }

        /// <summary>
        /// Must be called before any calculation. The uncracked model is always built with 0
        /// minimum nodes, while the imperfection model and the later calculators use the given
        /// count.
        /// </summary>
        internal void BuildModel(int minNodesBetweenSupports)
        {
            MinNodesBetweenSupports = minNodesBetweenSupports;
            _uncrackedSectionalForceCalculator.BuildModel(0);
            _imperfectionCalculator.BuildModel(minNodesBetweenSupports);
        }

        /// <summary>
        /// PreFire is not dispatched here and throws, because it only occurs inside the fire path.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults CalculateWithNominalStiffness(IEnumerable<Load> loads,
            double longTermRatio, ImperfectionModel imperfection, ConcreteStiffness stiffnessType, CancellationToken cancellationToken)
        {
            switch (stiffnessType)
            {
                case ConcreteStiffness.ULS:
                    return CalculateULSOrALSWithNominalStiffness(loads, longTermRatio, imperfection, ConcreteStiffness.ULS, cancellationToken);
                case ConcreteStiffness.SLS:
                    return CalculateSLSWithNominalStiffness(loads, longTermRatio, cancellationToken);
                case ConcreteStiffness.ALS:
                    return CalculateULSOrALSWithNominalStiffness(loads, longTermRatio, imperfection, ConcreteStiffness.ALS, cancellationToken);
                case ConcreteStiffness.Fire:
                    return CalculateFireWithNominalStiffness(loads, longTermRatio, imperfection, cancellationToken);
                default:
                    throw new Exception("Invalid stiffness type for calculation");
            }
        }

        /// <summary>
        /// Sequence: uncracked first-order forces, then buckling lengths, then a nominal-stiffness
        /// calculator built from those forces, then an imperfection sized by the buckling lengths,
        /// then first-order forces including the imperfection, and finally magnification of those
        /// forces to second order.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults CalculateULSOrALSWithNominalStiffness(IEnumerable<Load> loads,
            double longTermRatio, ImperfectionModel imperfectionModel, ConcreteStiffness concreteStiffness, CancellationToken cancellationToken)
        {
            if (concreteStiffness != ConcreteStiffness.ULS && concreteStiffness != ConcreteStiffness.ALS)
                throw new Exception("This concrete stiffness type is not supported here");

            // The implicit conversion to SectionalForcesResults is used only for its
            // SectionalForces and later by the nominal calculator.
            SectionalForcesResults firstOrderResult = CalculateSectionalForcesUncracked(loads, cancellationToken);
            var (bucklingLengthZ, bucklingLengthY) = GetBucklingLengths(Column.BucklingSettings.General, firstOrderResult.SectionalForces, cancellationToken);

            var calculator = new ConcreteSectionalForceCalculatorWithNominalStiffness(_feaAdapter, Column, longTermRatio, firstOrderResult.SectionalForces, concreteStiffness, bucklingLengthZ, bucklingLengthY);
            calculator.BuildModel(MinNodesBetweenSupports);

            // A null imperfection, for example when the model asks for none, leaves the
            // extra-imperfection list empty rather than adding a null entry.
            var imperfection = _imperfectionCalculator.CalculateImperfection(imperfectionModel, firstOrderResult.SectionalForces, bucklingLengthZ, bucklingLengthY, cancellationToken);
            var additionalImperfections = new List<Imperfection>();
            if (imperfection != null)
                additionalImperfections.Add(imperfection);

            SectionalForcesResults firstOrderMagnifiedResult = calculator.CalculateFirstOrderSectionalForces(loads, cancellationToken, additionalImperfections);
            SecondOrderSectionalForceResults secondOrderResult = calculator.CalculateSectionalSecondOrderForcesWithMagnificationFactor(firstOrderMagnifiedResult);

            return ConvertResult(secondOrderResult, calculator.StiffnessType, false, imperfection);
        }

        /// <summary>
        /// Fire path with nominal stiffness: the buckling lengths come from the fire settings, an
        /// optional pre-fire imperfection is built from two PreFire analyses, and a
        /// thermal-expansion imperfection is always added before the final Fire analysis.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults CalculateFireWithNominalStiffness(IEnumerable<Load> loads, double longTermRatio,
            ImperfectionModel imperfectionModel, CancellationToken cancellationToken)
        {
            SectionalForcesResults firstOrderResult = CalculateSectionalForcesUncracked(loads, cancellationToken);
            var (bucklingLengthZ, bucklingLengthY) = GetBucklingLengths(Column.BucklingSettings.Fire, firstOrderResult.SectionalForces, cancellationToken);

            var imperfection = _imperfectionCalculator.CalculateImperfection(imperfectionModel, firstOrderResult.SectionalForces, bucklingLengthZ, bucklingLengthY, cancellationToken);
            var additionalImperfections = new List<Imperfection>();
            if (imperfection != null)
                additionalImperfections.Add(imperfection);

            Imperfection preFireImperfection = null;
            // The pre-fire imperfection is the creep part of the deformation: one analysis uses
            // the given long-term ratio, a second uses ratio 0, and their difference is taken at
            // each location.
            if (SolverSettings.IncludePreFire)
            {
                var longTermCalculator = new ConcreteSectionalForceCalculatorWithNominalStiffness(_feaAdapter, Column, longTermRatio, 
                    firstOrderResult.SectionalForces, ConcreteStiffness.PreFire, bucklingLengthZ, bucklingLengthY);
                longTermCalculator.BuildModel(MinNodesBetweenSupports);
                var longTermMagnifiedFirstOrderResult = longTermCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken, additionalImperfections);
                var longTermResults = longTermCalculator.CalculateSectionalSecondOrderForcesWithMagnificationFactor(longTermMagnifiedFirstOrderResult);
                // If the long-term PreFire analysis gives no second-order result, that result is
                // returned as the fire result and the Fire analysis is skipped.
                if (longTermResults.SecondOrderResult == null)
                    return ConvertResult(longTermResults, longTermCalculator.StiffnessType, false, imperfection);

                var shortTermCalculator = new ConcreteSectionalForceCalculatorWithNominalStiffness(_feaAdapter, Column, 0, 
                    firstOrderResult.SectionalForces, ConcreteStiffness.PreFire, bucklingLengthZ, bucklingLengthY);
                shortTermCalculator.BuildModel(MinNodesBetweenSupports);
                var shortTermMagnifiedFirstOrderResult = shortTermCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken, additionalImperfections);
                var shortTermResults = shortTermCalculator.CalculateSectionalSecondOrderForcesWithMagnificationFactor(shortTermMagnifiedFirstOrderResult);

                // Each of these four functions looks up the governing results of both analyses at
                // location x each time it is called, so the imperfection evaluates the difference
                // lazily. For example, long-term deflection 12 and short-term deflection 8 at x
                // give 4.
                var deflectionFunctionStrongAxis = new Func<double, double>(x =>
                    longTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisDeflection -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisDeflection);
                var rotationFunctionStrongAxis = new Func<double, double>(x =>
                    longTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisRotation -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisRotation);
                var deflectionFunctionWeakAxis = new Func<double, double>(x =>
                    longTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisDeflection -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisDeflection);
                var rotationFunctionWeakAxis = new Func<double, double>(x =>
                    longTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisRotation -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisRotation);
                // Built with an amplification factor of 1, so the deflection difference is used
                // unscaled.
                preFireImperfection = new Imperfection(deflectionFunctionStrongAxis, rotationFunctionStrongAxis,
                    deflectionFunctionWeakAxis, rotationFunctionWeakAxis, 1d);
            }

            // The final fire analysis uses a long-term ratio of 0; long-term effects enter only
            // through the pre-fire imperfection.
            var calculator = new ConcreteSectionalForceCalculatorWithNominalStiffness(_feaAdapter, Column, 0, 
                firstOrderResult.SectionalForces, ConcreteStiffness.Fire, bucklingLengthZ, bucklingLengthY);
            calculator.BuildModel(MinNodesBetweenSupports);
            // The pre-fire imperfection is added after the pre-fire analyses have run, so those
            // analyses saw only the load imperfection.
            if (preFireImperfection != null)
                additionalImperfections.Add(preFireImperfection);
            
            // MaxBy selects by absolute value but returns the signed moment. For moments -30 and
            // 20 the result is -30. An empty force list gives null and the method throws below.
            var maxStrongAxisBendingMoment = firstOrderResult.SectionalForces.MaxBy(item => Math.Abs(item.StrongAxisBendingMoment))?.StrongAxisBendingMoment;
            var maxWeakAxisBendingMoment = firstOrderResult.SectionalForces.MaxBy(item => Math.Abs(item.WeakAxisBendingMoment))?.WeakAxisBendingMoment;
            if (!maxStrongAxisBendingMoment.HasValue || !maxWeakAxisBendingMoment.HasValue)
                throw new Exception("Could not determine bending moments for thermal expansion calculation");
            // The thermal curvature for each axis is computed from the largest first-order moment
            // on that axis and then turned into an imperfection using the fire buckling lengths.
            var (strongAxisCurvature, weakAxisCurvature) = 
                _feaAdapter.GetCurvatureFromThermalExpansion(maxStrongAxisBendingMoment.Value, maxWeakAxisBendingMoment.Value);
            var thermalExpansionImperfection = _imperfectionCalculator.CalculateThermalImperfection(firstOrderResult.SectionalForces, strongAxisCurvature,
                weakAxisCurvature, bucklingLengthZ, bucklingLengthY, cancellationToken);
            additionalImperfections.Add(thermalExpansionImperfection);
            SectionalForcesResults magnifiedFirstOrderResult = calculator.CalculateFirstOrderSectionalForces(loads, cancellationToken, additionalImperfections);
            SecondOrderSectionalForceResults secondOrderResult = calculator.CalculateSectionalSecondOrderForcesWithMagnificationFactor(magnifiedFirstOrderResult);
            var governingResult = secondOrderResult.GetGoverningSectionalForcesResults().SectionalForces;

            // Only the load imperfection is reported; the pre-fire and thermal imperfections
            // affect the forces but are not returned.
            return ConvertResult(secondOrderResult, calculator.StiffnessType, false, imperfection);
        }

        /// <summary>
        /// SLS with nominal stiffness applies no imperfection. The magnification is applied
        /// directly to the uncracked first-order result, not to a rerun with imperfections.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults CalculateSLSWithNominalStiffness(IEnumerable<Load> loads,
            double longTermRatio, CancellationToken cancellationToken)
        {
            SectionalForcesResults firstOrderResult = CalculateSectionalForcesUncracked(loads, cancellationToken);
            var (bucklingLengthZ, bucklingLengthY) = GetBucklingLengths(Column.BucklingSettings.General, firstOrderResult.SectionalForces, cancellationToken);

            var calculator = new ConcreteSectionalForceCalculatorWithNominalStiffness(_feaAdapter, Column, longTermRatio, 
                firstOrderResult.SectionalForces, ConcreteStiffness.SLS, bucklingLengthZ, bucklingLengthY);
            calculator.BuildModel(MinNodesBetweenSupports);
            SecondOrderSectionalForceResults secondOrderResult = calculator.CalculateSectionalSecondOrderForcesWithMagnificationFactor(firstOrderResult);
            IEnumerable<SectionalForce> resultSectionalForces = secondOrderResult.GetGoverningSectionalForcesResults().SectionalForces;

            SectionalForcesResults shrinkageResult = null;
            // Shrinkage deflections are computed only when the global setting is on, and are
            // merged into the second-order forces by ConvertResult.
            if (SolverSettings.IncludeShringkage)
                shrinkageResult = calculator.CalculateFirstOrderSectionalForcesFromShrinkage(cancellationToken);

            return ConvertResult(secondOrderResult, calculator.StiffnessType, false, null, shrinkageResult);
        }

        /// <summary>
        /// Dispatch for the general method. Only SLS turns on shrinkage; only Fire turns on thermal
        /// expansion and pre-fire handling.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults CalculateWithVariableStiffness(IEnumerable<Load> loads, double longTermRatio,
            ImperfectionModel imperfection, ConcreteStiffness stiffnessType, CancellationToken cancellationToken)
        {
            switch (stiffnessType)
            {
                case ConcreteStiffness.ULS:
                    return CalculateULSWithVariableStiffness(loads, longTermRatio, imperfection, cancellationToken);
                case ConcreteStiffness.SLS:
                    return CalculateSLSSWithVariableStiffness(loads, longTermRatio, cancellationToken);
                case ConcreteStiffness.ALS:
                    return CalculateALSWithVariableStiffness(loads, longTermRatio, imperfection, cancellationToken);
                case ConcreteStiffness.Fire:
                    return CalculateFireWithVariableStiffness(loads, longTermRatio, imperfection, cancellationToken);
                default:
                    throw new Exception("Invalid stiffness type for ULS calculation");
            }
        }

        private ConcreteSecondOrderSectionalForceResults CalculateULSWithVariableStiffness(IEnumerable<Load> loads, double longTermRatio,
            ImperfectionModel imperfection, CancellationToken cancellationToken)
        {
            return CalculateWithVariableStiffness(loads, longTermRatio, imperfection, ConcreteStiffness.ULS, false, false, Array.Empty<Imperfection>(), cancellationToken);
        }

        private ConcreteSecondOrderSectionalForceResults CalculateSLSSWithVariableStiffness(IEnumerable<Load> loads, double longTermRatio,
            CancellationToken cancellationToken)
        {
            // SLS always runs without a load imperfection, whatever model the caller passed.
            return CalculateWithVariableStiffness(loads, longTermRatio, new ImperfectionModel(ImperfectionType.None, null), ConcreteStiffness.SLS, true, false, Array.Empty<Imperfection>(), cancellationToken);
        }

        private ConcreteSecondOrderSectionalForceResults CalculateALSWithVariableStiffness(IEnumerable<Load> loads, double longTermRatio,
            ImperfectionModel imperfection, CancellationToken cancellationToken)
        {
            return CalculateWithVariableStiffness(loads, longTermRatio, imperfection, ConcreteStiffness.ALS, false, false, Array.Empty<Imperfection>(), cancellationToken);
        }

        /// <summary>
        /// Same pre-fire scheme as the nominal-stiffness fire path, but each of the two PreFire
        /// runs is a full iterative general-method solve. Both use the caller's imperfection model,
        /// and the short-term run uses ratio 0.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults CalculateFireWithVariableStiffness(IEnumerable<Load> loads, double longTermRatio,
            ImperfectionModel imperfection, CancellationToken cancellationToken)
        {
            Imperfection preFireImperfection = null;
            if (SolverSettings.IncludePreFire)
            {
                var longTermResult = CalculateWithVariableStiffness(loads, longTermRatio, imperfection, ConcreteStiffness.PreFire, false, false, Array.Empty<Imperfection>(), cancellationToken);
                // A long-term run without a second-order result is returned as the fire result.
                if (longTermResult.SecondOrderResult == null)
                    return longTermResult;
                var shortTermResults = CalculateWithVariableStiffness(loads, 0, imperfection, ConcreteStiffness.PreFire, false, false, Array.Empty<Imperfection>(), cancellationToken);
                
                var deflectionFunctionStrongAxis = new Func<double, double>(x =>
                    longTermResult.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisDeflection -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisDeflection);
                var rotationFunctionStrongAxis = new Func<double, double>(x =>
                    longTermResult.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisRotation -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).StrongAxisRotation);
                var deflectionFunctionWeakAxis = new Func<double, double>(x =>
                    longTermResult.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisDeflection -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisDeflection);
                var rotationFunctionWeakAxis = new Func<double, double>(x =>
                    longTermResult.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisRotation -
                    shortTermResults.GetGoverningSectionalForcesResults().SectionalForces.GetSectionalForceAtLocation(x).WeakAxisRotation);
                preFireImperfection = new Imperfection(deflectionFunctionStrongAxis, rotationFunctionStrongAxis,
                    deflectionFunctionWeakAxis, rotationFunctionWeakAxis, 1d);
            }

            // The final Fire run uses ratio 0 and thermal expansion, and receives the pre-fire
            // imperfection as its only fixed extra imperfection when one exists.
            return CalculateWithVariableStiffness(loads, 0, imperfection, ConcreteStiffness.Fire, false, true,
                preFireImperfection == null ? Array.Empty<Imperfection>() : new[] { preFireImperfection }, cancellationToken);
        }

        /// <summary>
        /// Fixed-point iteration. Each pass recomputes the imperfection from the current governing
        /// forces, builds a new general-method calculator whose stiffness follows those forces,
        /// solves to second order, and feeds the governing forces back in. The loop ends once the
        /// relative moment change is at most SecondOrderError after at least three passes, or at
        /// once when a pass gives no second-order result.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults CalculateWithVariableStiffness(IEnumerable<Load> loads, double longTermRatio, ImperfectionModel imperfectionModel,
            ConcreteStiffness stiffnessType, bool includeShrinkage, bool includeThermalExpansion, IEnumerable<Imperfection> additionalImperfections,
            CancellationToken cancellationToken)
        {
            SectionalForcesResults firstOrderResults = CalculateSectionalForcesUncracked(loads, cancellationToken);

            SecondOrderSectionalForceResults secondOrderResults = null;
            var logger = new Logger();
            LoggerService.Loggers.Add(logger);
            logger.LogStiffnessType(stiffnessType);
            IEnumerable<SectionalForce> governingForces = firstOrderResults.SectionalForces;
            // Iteration 0 in the log is the uncracked first-order state the loop starts from.
            logger.LogCalculationResult(0, firstOrderResults.SectionalForces, null, null, null, null);

            var concreteBuckling = Column.BucklingSettings.GetConcreteBuckling(stiffnessType);
            // Holds the maximum total bending moment from before the latest pass, and is compared
            // with the new maximum in the loop condition.
            var previousBiMoment = 0.0;
            var iterations = 0;
            Imperfection imperfection = null;
            ConcreteSectionalForceCalculatorWithGeneralMethod calculatorWithGeneralMethod = null;
            // Three passes always run before the tolerance is checked. For example, previous 200
            // and new 220 give (220 - 200) / 220 ≈ 0.091, which is above 0.01, so the loop
            // continues.
            while (iterations < 3 || CalculateSecondOrderError(previousBiMoment, governingForces.GetAbsoluteMaxTotalBendingMoment()) > SecondOrderError)
            {
                // The list is copied from the fixed imperfections on every pass, so imperfections
                // added in one pass are not carried into the next.
                var additionalImperfectionsForLocal = new List<Imperfection>(additionalImperfections);
                previousBiMoment = governingForces.GetAbsoluteMaxTotalBendingMoment();
                imperfection = _imperfectionCalculator.CalculateImperfection(imperfectionModel, governingForces, cancellationToken);
                // With manual stiffness settings, the imperfection is amplified by the column's
                // LFactor before it is applied.
                if (concreteBuckling is ConceteBucklingManualStiffness cbm && imperfection != null)
                {
                    imperfection.SetAmplificationFactor(cbm.LFactor);
                }
                if (imperfection != null)
                    additionalImperfectionsForLocal.Add(imperfection);
                // The calculator is rebuilt on every pass because its stiffness and biaxial choice
                // depend on the current governing forces.
                calculatorWithGeneralMethod = new ConcreteSectionalForceCalculatorWithGeneralMethod(_feaAdapter, Column, longTermRatio, governingForces, stiffnessType,
                    UseBiaxialStiffness(governingForces, stiffnessType));
                calculatorWithGeneralMethod.BuildModel(MinNodesBetweenSupports);
                
                Imperfection thermalExpansionImperfection = null;
                if (includeThermalExpansion)
                {
                    // With manual stiffness settings, the thermal imperfection comes from buckling
                    // lengths and the current largest moments, as in the nominal path. Here a
                    // missing moment becomes 0 instead of throwing. Otherwise the general-method
                    // calculator derives the thermal imperfection itself.
                    if (concreteBuckling is ConceteBucklingManualStiffness)
                    {
                        var (bucklingLengthZ, bucklingLengthY) = GetBucklingLengths(concreteBuckling, governingForces, cancellationToken);
                        var maxStrongAxisBendingMoment = governingForces.MaxBy(item => Math.Abs(item.StrongAxisBendingMoment))?.StrongAxisBendingMoment;
                        var maxWeakAxisBendingMoment = governingForces.MaxBy(item => Math.Abs(item.WeakAxisBendingMoment))?.WeakAxisBendingMoment;
                        var (strongAxisCurvature, weakAxisCurvature) =
                            _feaAdapter.GetCurvatureFromThermalExpansion(maxStrongAxisBendingMoment.GetValueOrDefault(), maxWeakAxisBendingMoment.GetValueOrDefault());
                        thermalExpansionImperfection = _imperfectionCalculator.CalculateThermalImperfection(governingForces, strongAxisCurvature,
                            weakAxisCurvature, bucklingLengthZ, bucklingLengthY, cancellationToken);
                        additionalImperfectionsForLocal.Add(thermalExpansionImperfection);
                    }
                    else
                    {
                        thermalExpansionImperfection = calculatorWithGeneralMethod.CalculateImperfectionFromThermalExpansion(cancellationToken);
                        additionalImperfectionsForLocal.Add(thermalExpansionImperfection);
                    }
                }
                
                secondOrderResults = calculatorWithGeneralMethod.CalculateSectionalSecondOrderForces(loads, cancellationToken, additionalImperfectionsForLocal);
                governingForces = secondOrderResults.GetGoverningSectionalForcesResults().SectionalForces;
                iterations++;
                // The fixed imperfection is logged only when exactly one was supplied, which is
                // the pre-fire case.
                Imperfection initialImperfection = additionalImperfections.Count() == 1 ? additionalImperfections.First() : null;
                logger.LogCalculationResult(iterations, governingForces, calculatorWithGeneralMethod.Elements, imperfection, initialImperfection, thermalExpansionImperfection);

                // Checked after the increment, so the 51st pass throws instead of the loop running
                // on.
                if (iterations > 50)
                {
                    throw new Exception("Too many iterations to find 2. order effects");
                }

                // A missing second-order result ends the loop at once, regardless of the pass
                // count or the tolerance.
                if (secondOrderResults.SecondOrderResult == null)
                {
                    break;
                }
            }

            // Shrinkage needs both the caller's flag, which is set only for SLS, and the global
            // setting. It uses the calculator from the last pass.
            SectionalForcesResults shrinkageResults = null;
            if (includeShrinkage)
                if (SolverSettings.IncludeShringkage)
                    shrinkageResults = calculatorWithGeneralMethod.CalculateFirstOrderSectionalForcesFromShrinkage(cancellationToken);

            return ConvertResult(secondOrderResults, stiffnessType, calculatorWithGeneralMethod.UseBiaxialStiffness, imperfection, shrinkageResults);
        }

        /// <summary>
        /// When the maximum absolute first-order moment on either axis, rounded to whole units,
        /// exceeds the second-order maximum, the first-order forces are reported as the
        /// second-order result. Otherwise the second-order forces are used. Shrinkage attaches only
        /// to the reported governing set. A null imperfection is replaced by a default one.
        /// </summary>
        private ConcreteSecondOrderSectionalForceResults ConvertResult(SecondOrderSectionalForceResults sectionalForceResult, ConcreteStiffness concreteStiffness, 
            bool useBiaxialStiffness, Imperfection imperfection = null, SectionalForcesResults shrinkageResult = null)
        {
            if (imperfection == null) imperfection = new Imperfection();
            ConcreteSectionalForcesResults secondOrderResults = null;
            ConcreteSectionalForcesResults firstOrderResults;
            if (sectionalForceResult.SecondOrderResult != null)
            {
                var stability = false;
                var maxStrongAxisBendingMomentFirstOrder = sectionalForceResult.FirstOrderResult.SectionalForces.
                    Max(item => Math.Abs(item.StrongAxisBendingMoment));
                var maxStrongAxisBendingMomentSecondOrder = sectionalForceResult.SecondOrderResult.SectionalForces.
                    Max(item => Math.Abs(item.StrongAxisBendingMoment));
                var maxWeakAxisBendingMomentFirstOrder = sectionalForceResult.FirstOrderResult.SectionalForces.
                    Max(item => Math.Abs(item.WeakAxisBendingMoment));
                var maxWeakAxisBendingMomentSecondOrder = sectionalForceResult.SecondOrderResult.SectionalForces.
                    Max(item => Math.Abs(item.WeakAxisBendingMoment));
                // Example: first-order 150.4 and second-order 149.6 both round to 150, so the
                // second-order forces are kept. First-order 152 against 149 switches to the
                // first-order forces.
                if (Math.Round(maxStrongAxisBendingMomentFirstOrder,0) 
                    > Math.Round(maxStrongAxisBendingMomentSecondOrder,0) || Math.Round(maxWeakAxisBendingMomentFirstOrder,0) 
                                                                          > Math.Round(maxWeakAxisBendingMomentSecondOrder,0))
                    stability = true;
                if (!stability)
                {
                    secondOrderResults = ConvertResult(sectionalForceResult.SecondOrderResult, shrinkageResult, concreteStiffness);
                    firstOrderResults = ConvertResult(sectionalForceResult.FirstOrderResult, null, concreteStiffness);
                }
                else
                {
                    secondOrderResults = ConvertResult(sectionalForceResult.FirstOrderResult, shrinkageResult, concreteStiffness);
                    firstOrderResults = ConvertResult(sectionalForceResult.FirstOrderResult, null, concreteStiffness);
                }
            }
            else
            {
                // With no second-order result, only the first-order set is filled and the
                // second-order set stays null; the shrinkage results go on the first-order set.
                firstOrderResults = ConvertResult(sectionalForceResult.FirstOrderResult, shrinkageResult, concreteStiffness);
            }

            return new ConcreteSecondOrderSectionalForceResults(firstOrderResults, secondOrderResults, imperfection, useBiaxialStiffness);
        }

        /// <summary>
        /// Converts each sectional force into a concrete one, taking its shear forces as they are
        /// and adding shrinkage deflections looked up at the same location. Without a shrinkage
        /// result both shrinkage deflections are 0. Reactions are carried over unchanged.
        /// </summary>
        private ConcreteSectionalForcesResults ConvertResult(SectionalForcesResults sectionalForceResult, SectionalForcesResults shrinkageResult, ConcreteStiffness concreteStiffness)
        {
            var concreteSectionalForces = new List<ConcreteSectionalForce>();
            foreach (var sectionalForce in sectionalForceResult.SectionalForces)
            {
                var strongAxisShrinkage = 0d;
                var weakAxisShrinkage = 0d;
                if (shrinkageResult != null)
                {
                    strongAxisShrinkage = shrinkageResult.SectionalForces.GetSectionalForceAtLocation(sectionalForce.Location).StrongAxisDeflection;
                    weakAxisShrinkage = shrinkageResult.SectionalForces.GetSectionalForceAtLocation(sectionalForce.Location).WeakAxisDeflection;
                }
                concreteSectionalForces.Add(new ConcreteSectionalForce(sectionalForce, sectionalForce.StrongAxisShearForce,
                    sectionalForce.WeakAxisShearForce, strongAxisShrinkage, weakAxisShrinkage));
            }

            // Design shear forces are added only for Fire and ULS; SLS, ALS and PreFire results
            // keep the plain shear forces.
            if (concreteStiffness is ConcreteStiffness.Fire or ConcreteStiffness.ULS)
                concreteSectionalForces = _designShearForceCalculator.AddDesignShearForceToSectionalForces(concreteSectionalForces, concreteStiffness).ToList();

            return new ConcreteSectionalForcesResults(concreteSectionalForces, sectionalForceResult.Reactions);
        }

        /// <summary>
        /// Returns the signed relative change (new - old) / new. When both absolute moments are
        /// below 100, the change counts as 0, so small moments are treated as converged.
        /// </summary>
        private double CalculateSecondOrderError(double oldResult, double newResult)
        {
            if (Math.Abs(newResult) < 100 && Math.Abs(oldResult) < 100)
                return 0;

            var difference = newResult - oldResult;
            var relativeDifference = difference / newResult;
            return relativeDifference;
        }

        /// <summary>
        /// Builds a separate strong-axis model from the given forces, finds the critical load, and
        /// converts it into a buckling length.
        /// </summary>
        private double GetStrongAxisBucklingLength(IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            var bucklingLengthCalculator = new ConcreteStrongAxisBucklingLengthCalculator(_feaAdapter, Column, sectionalForces);
            bucklingLengthCalculator.BuildModel(MinNodesBetweenSupports);
            var load = bucklingLengthCalculator.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
            var bucklingLength = bucklingLengthCalculator.GetBucklingLength(load, sectionalForces);
            return bucklingLength;
        }

        /// <summary>
        /// Manual stiffness settings give both lengths as LFactor times the beam length. For
        /// example, LFactor 0.7 and a beam from 0 to 4 give 2.8 for each axis. Otherwise both
        /// lengths come from critical-load analyses of the current forces.
        /// </summary>
        private (double bucklingLengthStrongAxis, double bucklingLengthWeakAxis) GetBucklingLengths(ConceteBuckling conceteBuckling,
            IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            double? l = null;
            if (conceteBuckling is ConceteBucklingManualStiffness bucklingManualStiffness)
            {
                l = bucklingManualStiffness.LFactor;
            }

            if (!l.HasValue)
            {
                var strongAxisBucklingLength = GetStrongAxisBucklingLength(sectionalForces, cancellationToken);
                var weakAxisBucklingLength = GetWeakAxisBucklingLength(sectionalForces, cancellationToken);
                return (strongAxisBucklingLength, weakAxisBucklingLength);
            }
            else
            {
                var (start, end) = Column.GetBeamLocation();
                var beamLength = end - start;
                return (l.Value * beamLength, l.Value * beamLength);
            }
        }

        /// <summary>
        /// Same procedure as the strong-axis length, using the weak-axis calculator.
        /// </summary>
        private double GetWeakAxisBucklingLength(IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            var bucklingLengthCalculator = new ConcreteWeakAxisBucklingLengthCalculator(_feaAdapter, Column, sectionalForces);
            bucklingLengthCalculator.BuildModel(MinNodesBetweenSupports);
            var load = bucklingLengthCalculator.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
            var bucklingLength = bucklingLengthCalculator.GetBucklingLength(load, sectionalForces);
            return bucklingLength;
        }

        /// <summary>
        /// Uniaxial always gives false. Biaxial gives true only when both axes are statically
        /// determined. BiaxialOrUniaxial first keeps uniaxial stiffness when the adapter accepts it
        /// for these forces, then applies the same statically-determined check. Any other setting
        /// throws.
        /// </summary>
        private bool UseBiaxialStiffness(IEnumerable<SectionalForce> sectionalForces, ConcreteStiffness stiffnessType)
        {
            if (SolverSettings.StiffnessCalculationType == StiffnessCalculationType.Uniaxial)
                return false;
            if (SolverSettings.StiffnessCalculationType == StiffnessCalculationType.Biaxial)
            {
                var bothAxisStaticallyDetermined = Column.BothAxisIsStaticallyDetermined();
                if (bothAxisStaticallyDetermined)
                    return true;
                return false;
            }

            if (SolverSettings.StiffnessCalculationType == StiffnessCalculationType.BiaxialOrUniaxial)
            {
                var isUniaxiallyStiffnessAcceptable = _feaAdapter.IsUniaxiallyStiffnessAcceptable(sectionalForces, stiffnessType);
                if (isUniaxiallyStiffnessAcceptable)
                    return false;
                var bothAxisStaticallyDetermined = Column.BothAxisIsStaticallyDetermined();
                if (bothAxisStaticallyDetermined)
                    return true;
                return false;
            }
            throw new Exception("Invalid stiffness calculation type");
        }
    }
}
