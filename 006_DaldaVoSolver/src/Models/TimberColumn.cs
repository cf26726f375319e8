/*
 * Models a timber column that is checked by analysing its loads and load combinations and passing
 * the resulting sectional forces to a design adapter. The constructor checks the inputs and
 * creates one force calculator, one fire force calculator, and a normal and a fire version of the
 * critical bending moment, strong axis buckling and weak axis buckling calculators, each built
 * around this column. Solve runs ValidateModel and then BuildCalculators before any solve step, so
 * every calculator model exists before it is used. It then solves all loads together, each load
 * case, and the ULS, SLS, ALS and fire combinations in that order; the SLS step reuses the load
 * case results. The adapter finally merges all combination results into one overall designer,
 * which is returned with everything else in a TimberColumnResult.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Calculators.TimberCalculators;
using DaldaVo.Solver.Exceptions;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.LoadCombinations.Timber;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Timber;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DaldaVo.Solver.Enums;
using SectionalForce = DaldaVo.Solver.Models.Results.SectionalForce;

namespace DaldaVo.Solver.Models
{
    /// <summary>
    /// Represents a timber column
    /// </summary>
    public class TimberColumn : Column
    {
        #region Fields

        /// <summary>
        /// Turns sectional forces and buckling values into BelveZaer design checks; the Check
        /// method called for each limit state decides which checks run.
        /// </summary>
        private readonly BelveZaTimberAdapter _designAdapter;
        /// <summary>
        /// Serves every non-fire analysis: all loads, each load case, and the ULS, SLS and ALS
        /// combinations. BuildCalculators builds its model with four elements per member.
        /// </summary>
        private readonly TimberSectionalForceCalculator _sectionalForceCalculator;
        /// <summary>
        /// Gives sectional forces for fire combinations only; BuildCalculators builds its model
        /// only when fire combinations exist.
        /// </summary>
        private readonly TimberFireCalculator _timberFireCalculator;
        /// <summary>
        /// The normal and fire moment and buckling calculators come in pairs and take the buckling
        /// settings; the fire ones are built only when fire combinations exist, and each one only
        /// when its restraint does not exclude it.
        /// </summary>
        private TimberCriticalBendingMomentCalculator _criticalBendingMomentCalculator;
        private TimberFireCriticalBendingMomentCalculator _fireCriticalBendingMomentCalculator;
        private TimberStrongAxisBucklingLengthCalculator _strongAxisBucklingLengthCalculator;
        private TimberFireStrongAxisBucklingLengthCalculator _fireStrongAxisBucklingLengthCalculator;
        private TimberWeakAxisBucklingLengthCalculator _weakAxisBucklingLengthCalculator;
        private TimberFireWeakAxisBucklingLengthCalculator _fireWeakAxisBucklingLengthCalculator;
        /// <summary>
        /// Gives the long-term ratio for SLS combinations from the load case results; it is created
        /// here and has no model to build.
        /// </summary>
        private readonly TimberLongTermRatioCalculator _longTermRatioCalculator = new TimberLongTermRatioCalculator();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TimberColumn"/> class
        /// </summary>
        /// <param name="loadCases">The load cases of the loads</param>
        /// <param name="ulsLoadCombinations">The ultimate limit state (ULS) load combinations the members will be checked against</param>
        /// <param name="slsLoadCombinations">The serviceability limit state (SLS) load combinations the members will be checked against</param>
        /// <param name="alsLoadCombinations">The accidental limit state (ALS) load combinations the members will be checked against</param>
        /// <param name="fireLoadCombinations">The fire load combinations the members will be checked against</param>
        /// <param name="supports">The supports of the column</param>
        /// <param name="timberGrade">The timber grade of the column</param>
        /// <param name="section">The sections of the column</param>
        /// <param name="designSettings">The design settings of the column</param>
        /// <param name="fireSettings">The fire settings of the column</param>
        /// <param name="bucklingSettings">The buckling settings of the column</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="DaldaVoException"/>
        public TimberColumn(IEnumerable<TimberLoadCase> loadCases, IEnumerable<TimberLoadCombination> ulsLoadCombinations, IEnumerable<TimberSLSLoadCombination> slsLoadCombinations, IEnumerable<TimberLoadCombination> alsLoadCombinations, IEnumerable<TimberLoadCombination> fireLoadCombinations, IEnumerable<Support> supports, TimberMaterial timberGrade, ITimberSection section, TimberDesignSettings designSettings, FireTimeSettings fireSettings, BucklingSettings bucklingSettings)
            : base(loadCases, ulsLoadCombinations, slsLoadCombinations, alsLoadCombinations, fireLoadCombinations, supports, designSettings, fireSettings)
        {
            DesignSettings = designSettings ?? throw new System.ArgumentNullException(nameof(designSettings));
            TimberGrade = timberGrade ?? throw new System.ArgumentNullException(nameof(timberGrade));
            Section = section ?? throw new System.ArgumentNullException(nameof(section));
            FireSettings = fireSettings ?? throw new System.ArgumentNullException(nameof(fireSettings));

            LoadCases = loadCases ?? throw new System.ArgumentNullException(nameof(loadCases));
            // Distinct uses the Support type's own equality, so this rejects the same support
            // given twice; the next check rejects different supports that share a location.
            if (supports.Distinct().Count() != supports.Count())
                throw new System.ArgumentException("The same support is included more than once", nameof(supports));
            // Compares the number of distinct locations with the number of supports; supports at
            // 0, 0 and 3 give two locations against three supports, so the argument is rejected.
            if (supports.Select(item => item.Location).Distinct().Count() != supports.Count())
                throw new System.ArgumentException("More than one support is placed in the same location", nameof(supports));
            Supports = supports ?? throw new System.ArgumentNullException(nameof(supports));

            if (loadCases == null) throw new System.ArgumentNullException(nameof(loadCases));
            // Duplicate load cases are found through the load case type's equality, in the same
            // way as duplicate supports.
            if (loadCases.Distinct().Count() != loadCases.Count())
                throw new System.ArgumentException("The same load case is included more than once", nameof(loadCases));

            BucklingSettings = bucklingSettings ?? throw new System.ArgumentNullException(nameof(bucklingSettings));

            // The calculators are created last, after every property of this column is set; each
            // one takes the column itself, and the moment and buckling ones also take the buckling
            // settings.
            _designAdapter = new BelveZaTimberAdapter(this);
            _sectionalForceCalculator = new TimberSectionalForceCalculator(this);
            _timberFireCalculator = new TimberFireCalculator(this);
            _criticalBendingMomentCalculator = new TimberCriticalBendingMomentCalculator(this, bucklingSettings);
            _fireCriticalBendingMomentCalculator = new TimberFireCriticalBendingMomentCalculator(this, bucklingSettings);
            _strongAxisBucklingLengthCalculator = new TimberStrongAxisBucklingLengthCalculator(this, bucklingSettings);
            _fireStrongAxisBucklingLengthCalculator = new TimberFireStrongAxisBucklingLengthCalculator(this, bucklingSettings);
            _weakAxisBucklingLengthCalculator = new TimberWeakAxisBucklingLengthCalculator(this, bucklingSettings);
            _fireWeakAxisBucklingLengthCalculator = new TimberFireWeakAxisBucklingLengthCalculator(this, bucklingSettings);
        }

        #region Properties

        /// <summary>
        /// Gets the supports of the column.
        /// </summary>
        public IEnumerable<Support> Supports { get; }

        /// <summary>
        /// Gets the load cases of the column
        /// </summary>
        public IEnumerable<TimberLoadCase> LoadCases { get; }

        /// <summary>
        /// Gets the design settings of the column
        /// </summary>
        public TimberDesignSettings DesignSettings { get; }

        /// <summary>
        /// Gets the timber grade of the column
        /// </summary>
        public TimberMaterial TimberGrade { get; }

        /// <summary>
        /// Gets the section of the column
        /// </summary>
        public ITimberSection Section { get; }

        /// <summary>
        /// Gets the buckling settings of the column
        /// </summary>
        public BucklingSettings BucklingSettings { get; }

        /// <summary>
        /// Gets the fire settings of the column
        /// </summary>
        public FireTimeSettings FireSettings { get; }
        #endregion

        #region Public methods

        /// <summary>
        /// Checks all load cases and load combinations agains the Eurocodes
        /// </summary>
        /// <param name="cancellationToken">A cancellation token used to cancel the task</param>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="DaldaVoSolverException"/>
        /// <exception cref="UnstableColumnException"/>
        /// <exception cref="ConnectionStructureException"/>
        /// <returns>The column result</returns>
        public override TimberColumnResult Solve(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Cancellation is checked before validation, so a request that is already cancelled
            // does no work.
            cancellationToken.ThrowIfCancellationRequested();

            // Validation runs before any calculator model is built, so an invalid model fails
            // before any analysis starts.
            ValidateModel();

            // Must come before every solve step below, since they all call the calculators whose
            // models are built here.
            BuildCalculators();
            TimberAllLoadsResults allLoadsResults = SolveAllLoads(cancellationToken);
            // Load case results are kept in a variable because the SLS step needs them to compute
            // long-term ratios.
            IEnumerable<TimberLoadCaseResult> loadCaseResults = SolveLoadCases(cancellationToken);
            IEnumerable<TimberLoadCombinationResult> uLSLoadCombinationResults = SolveULSLoadCombinations(cancellationToken);
            IEnumerable<TimberLoadCombinationResult> sLSLoadCombinationResults = SolveSLSLoadCombinations(loadCaseResults, cancellationToken);
            IEnumerable<TimberLoadCombinationResult> aLSLoadCombinationResults = SolveALSLoadCombinations(cancellationToken);
            IEnumerable<TimberLoadCombinationResult> fireLoadCombinationResults = SolveFireLoadCombinations(cancellationToken);
            // Checked once more before the merge; each solve step checks cancellation only at its
            // own start.
            cancellationToken.ThrowIfCancellationRequested();
            // The adapter combines the all-loads result with every combination result into one
            // overall designer.
            BelveZaerWithLoadCombinationsCollection allLoadsBelveZaer = _designAdapter.GetOverAllDesiger(allLoadsResults, uLSLoadCombinationResults, sLSLoadCombinationResults, aLSLoadCombinationResults, fireLoadCombinationResults);
            // The self weight from GetSelfWeight is multiplied by 9.82 before it is stored in the
            // result.
            return new TimberColumnResult(allLoadsResults, loadCaseResults, uLSLoadCombinationResults, sLSLoadCombinationResults, aLSLoadCombinationResults, fireLoadCombinationResults, allLoadsBelveZaer, GetSelfWeight() * 9.82);
        }

        /// <summary>
        /// Self weight is section area times the grade's rho_Mean; an area of 0.02 and rho_Mean of
        /// 420 give 8.4, which Solve turns into 8.4 × 9.82 ≈ 82.5.
        /// </summary>
        internal override double GetSelfWeight()
        {
            double selfWeight = Section.A * TimberGrade.rho_Mean; 
            return selfWeight;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Calculate the first order sectional forces in the column
        /// </summary>
        /// <param name="loads">The loads</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the task</param>
        /// <exception cref="DaldaVoSolverException"/>
        /// <returns>The results</returns>
        protected override SectionalForcesResults CalculateFirstOrderSectionalForces(IEnumerable<Load> loads, CancellationToken cancellationToken)
            => _sectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);

        #endregion

        #region Private methods

        /// <summary>
        /// Analyses the column under all loads at once; the load duration comes from all load cases
        /// together through IEnumarableTimberLoadCase.GetLoadDuration.
        /// </summary>
        private TimberAllLoadsResults SolveAllLoads(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            IEnumerable<Load> loads = GetAllLoads();
            LoadDuration loadDuration = IEnumarableTimberLoadCase.GetLoadDuration(LoadCases);

            // When ULS is not checked for all loads, only the sectional forces are computed and
            // CheckNothing is used, so no moment or buckling calculator runs on this path.
            bool checkULS = CheckULSForAllLoads();
            TimberAllLoadsResults results;

            if (checkULS)
            {
                SectionalForcesResults sectionalForcesResults = _sectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);
                // The false flag makes mk, ly and lz come from the non-fire calculators.
                double mk = CalculateCriticalBendingMoment(sectionalForcesResults.SectionalForces, loads, false, cancellationToken);
                double ly = CalculateStrongAxisBucklingLength(sectionalForcesResults.SectionalForces, false, cancellationToken);
                double lz = CalculateWeakAxisBucklingLength(sectionalForcesResults.SectionalForces, false, cancellationToken);
                // Whether SLS is checked for all loads depends on the computed forces, so this
                // decision can only be made after the analysis.
                bool checkSLS = CheckSLSForAllLoads(sectionalForcesResults.SectionalForces);
                BelveZaer designer = _designAdapter.CheckULSAndDeflection(sectionalForcesResults.SectionalForces, loadDuration, mk, ly, lz, checkSLS);
                results = new TimberAllLoadsResults(designer, sectionalForcesResults);
            }
            else
            {
                // This branch runs the same analysis as the one above, so the stored forces match
                // the ULS path even when no design check runs.
                SectionalForcesResults sectionalForcesResults = _sectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);
                BelveZaer designer = _designAdapter.CheckNothing(sectionalForcesResults.SectionalForces, loadDuration);
                results = new TimberAllLoadsResults(designer, sectionalForcesResults);
            }

            return results; 
        }

        /// <summary>
        /// Solves ULS combinations one at a time in input order; an empty collection gives an empty
        /// read-only list. The SLS, ALS and fire loops below follow the same pattern.
        /// </summary>
        private IEnumerable<TimberLoadCombinationResult> SolveULSLoadCombinations(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            List<TimberLoadCombinationResult> nonFireLoadCombinationResults = new List<TimberLoadCombinationResult>();
            foreach (LoadCombination loadCombination in ULSLoadCombinations)
            {
                nonFireLoadCombinationResults.Add(SolveULSLoadCombination(loadCombination, cancellationToken));
            }
            return nonFireLoadCombinationResults.AsReadOnly();
        }

        /// <summary>
        /// Passes the load case results on to each SLS combination for its long-term ratio.
        /// </summary>
        private IEnumerable<TimberLoadCombinationResult> SolveSLSLoadCombinations(IEnumerable<TimberLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            List<TimberLoadCombinationResult> nonFireLoadCombinationResults = new List<TimberLoadCombinationResult>();
            foreach (TimberSLSLoadCombination loadCombination in SLSLoadCombinations)
            {
                nonFireLoadCombinationResults.Add(SolveSLSLoadCombination(loadCombination, loadCaseResults, cancellationToken));
            }
            return nonFireLoadCombinationResults.AsReadOnly();
        }

        private IEnumerable<TimberLoadCombinationResult> SolveALSLoadCombinations(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            List<TimberLoadCombinationResult> nonFireLoadCombinationResults = new List<TimberLoadCombinationResult>();
            foreach (LoadCombination loadCombination in ALSLoadCombinations)
            {
                nonFireLoadCombinationResults.Add(SolveALSLoadCombination(loadCombination, cancellationToken));
            }
            return nonFireLoadCombinationResults.AsReadOnly();
        }

        private IEnumerable<TimberLoadCombinationResult> SolveFireLoadCombinations(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            List<TimberLoadCombinationResult> fireLoadCombinationResults = new List<TimberLoadCombinationResult>();
            foreach (LoadCombination loadCombination in FireLoadCombinations)
            {
                fireLoadCombinationResults.Add(SolveFireLoadCombination(loadCombination, cancellationToken));
            }
            return fireLoadCombinationResults.AsReadOnly();
        }

        /// <summary>
        /// The combination must be a TimberLoadCombination because its LoadDuration goes to the
        /// adapter; any other type throws before cancellation is checked.
        /// </summary>
        private TimberLoadCombinationResult SolveULSLoadCombination(LoadCombination loadCombination, CancellationToken cancellationToken)
        {
            if (!(loadCombination is TimberLoadCombination timberLoadCombination)) throw new System.Exception("load combination must be timber load combination");

            cancellationToken.ThrowIfCancellationRequested();

            IEnumerable<Load> loadsInCombination = loadCombination.GetLoads();
            // A 0 is passed as the second argument here; SolveSLSLoadCombination passes its
            // long-term ratio in this position when final deflection is requested.
            TimberSectionalForcesResults sectionalForcesResults = _sectionalForceCalculator.CalculateSectionalFirstOrderForces(loadsInCombination, 0, cancellationToken);
            // mk, ly and lz are computed from this combination's own forces, so each combination
            // gets its own critical moment and buckling lengths.
            double mk = CalculateCriticalBendingMoment(sectionalForcesResults.SectionalForces, loadsInCombination, false, cancellationToken);
            double ly = CalculateStrongAxisBucklingLength(sectionalForcesResults.SectionalForces, false, cancellationToken);
            double lz = CalculateWeakAxisBucklingLength(sectionalForcesResults.SectionalForces, false, cancellationToken);
            BelveZaer belveZaer = _designAdapter.CheckULS(sectionalForcesResults.SectionalForces, timberLoadCombination.LoadDuration, mk, ly, lz);
            return new TimberLoadCombinationResult(belveZaer, timberLoadCombination, sectionalForcesResults);
        }

        /// <summary>
        /// SLS combinations compute no critical moment or buckling lengths; the long-term ratio is
        /// always computed and passed to CheckSLS, but the analysis uses it only when
        /// FinalDeflection is set.
        /// </summary>
        private TimberLoadCombinationResult SolveSLSLoadCombination(TimberSLSLoadCombination loadCombination, IEnumerable<TimberLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            IEnumerable<Load> loadsInCombination = loadCombination.GetLoads();
            // The ratio is computed from the load case results that Solve produced earlier, which
            // is why SolveLoadCases must run before this step.
            double longTermRatio = _longTermRatioCalculator.CalculateLongTermRatio(loadCaseResults, loadCombination);
            TimberSectionalForcesResults sectionalForcesResults;
            // With FinalDeflection set, the analysis gets the long-term ratio; otherwise it gets
            // 0, like the ULS and ALS analyses.
            if (loadCombination.FinalDeflection) sectionalForcesResults = _sectionalForceCalculator.CalculateSectionalFirstOrderForces(loadsInCombination, longTermRatio, cancellationToken);
            else sectionalForcesResults = _sectionalForceCalculator.CalculateSectionalFirstOrderForces(loadsInCombination, 0, cancellationToken);
            // The deflection limit, the deflection flags and the ratio all come from the
            // combination and go to the adapter unchanged.
            BelveZaer belveZaer = _designAdapter.CheckSLS(sectionalForcesResults.SectionalForces, loadCombination.LoadDuration, loadCombination.RelativeDeflectionLimit, loadCombination.CheckDeflection, loadCombination.FinalDeflection, longTermRatio);
            return new TimberLoadCombinationResult(belveZaer, loadCombination, sectionalForcesResults);
        }

        /// <summary>
        /// Follows the ULS steps exactly and differs only in calling CheckALS.
        /// </summary>
        private TimberLoadCombinationResult SolveALSLoadCombination(LoadCombination loadCombination, CancellationToken cancellationToken)
        {
            if (!(loadCombination is TimberLoadCombination timberLoadCombination)) throw new System.Exception("load combination must be timber load combination");

            cancellationToken.ThrowIfCancellationRequested();

            IEnumerable<Load> loadsInCombination = loadCombination.GetLoads();
            TimberSectionalForcesResults sectionalForcesResults = _sectionalForceCalculator.CalculateSectionalFirstOrderForces(loadsInCombination, 0, cancellationToken);
            double mk = CalculateCriticalBendingMoment(sectionalForcesResults.SectionalForces, loadsInCombination, false, cancellationToken);
            double ly = CalculateStrongAxisBucklingLength(sectionalForcesResults.SectionalForces, false, cancellationToken);
            double lz = CalculateWeakAxisBucklingLength(sectionalForcesResults.SectionalForces, false, cancellationToken);
            BelveZaer belveZaer = _designAdapter.CheckALS(sectionalForcesResults.SectionalForces, timberLoadCombination.LoadDuration, mk, ly, lz);
            return new TimberLoadCombinationResult(belveZaer, timberLoadCombination, sectionalForcesResults);
        }

        /// <summary>
        /// Forces come from the fire calculator, and the true flag makes mk, ly and lz come from
        /// the fire calculators, whose models BuildCalculators builds only when fire combinations
        /// exist.
        /// </summary>
        private TimberLoadCombinationResult SolveFireLoadCombination(LoadCombination loadCombination, CancellationToken cancellationToken)
        {
            if (!(loadCombination is TimberLoadCombination timberLoadCombination)) throw new System.Exception("load combination must be timber load combination");

            cancellationToken.ThrowIfCancellationRequested();

            IEnumerable<Load> loadsInCombination = loadCombination.GetLoads();
            TimberSectionalForcesResults sectionalForcesResults = _timberFireCalculator.CalculateSectionalFirstOrderForces(loadsInCombination, cancellationToken);
            double mk = CalculateCriticalBendingMoment(sectionalForcesResults.SectionalForces, loadsInCombination, true, cancellationToken);
            double ly = CalculateStrongAxisBucklingLength(sectionalForcesResults.SectionalForces, true, cancellationToken);
            double lz = CalculateWeakAxisBucklingLength(sectionalForcesResults.SectionalForces, true, cancellationToken);
            BelveZaer belveZaer = _designAdapter.CheckFire(sectionalForcesResults.SectionalForces, timberLoadCombination.LoadDuration, mk, ly, lz);
            return new TimberLoadCombinationResult(belveZaer, timberLoadCombination, sectionalForcesResults);
        }


        private void BuildCalculators()
        {
            // The force model uses four elements per member and the buckling and moment models use
            // eight.
            _sectionalForceCalculator.BuildModel(numberOfElementsInEachMember: 4);
            // The non-fire buckling and moment models are built when ULS or ALS combinations
            // exist, or when there are neither SLS nor fire combinations; with only SLS
            // combinations none of the three is built.
            if ((ULSLoadCombinations.Any() || ALSLoadCombinations.Any()) || (!SLSLoadCombinations.Any() && !FireLoadCombinations.Any()))
            {
                // An axis model is skipped when that axis is restrained; the critical moment model
                // is built when weak axis deflection or twist is not restrained.
                if (!BucklingSettings.StrongAxisRestrained) _strongAxisBucklingLengthCalculator.BuildModel(numberOfElementsInEachMember: 8);
                if (!BucklingSettings.RestrainedAgainstWeakAxisDeflection()) _weakAxisBucklingLengthCalculator.BuildModel(numberOfElementsInEachMember: 8);

                if (!BucklingSettings.RestrainedAgainstWeakAxisDeflection() || !BucklingSettings.TwistRestrained) _criticalBendingMomentCalculator.BuildModel(numberOfElementsInEachMember: 8);
            }


            // Fire models are built only when fire combinations exist, and the same restraint
            // rules as above decide which fire buckling and moment models are built.
            if (FireLoadCombinations.Any())
            {
                _timberFireCalculator.BuildModel(numberOfElementsInEachMember: 4);

                if (!BucklingSettings.StrongAxisRestrained) _fireStrongAxisBucklingLengthCalculator.BuildModel(numberOfElementsInEachMember: 8);
                if (!BucklingSettings.RestrainedAgainstWeakAxisDeflection()) _fireWeakAxisBucklingLengthCalculator.BuildModel(numberOfElementsInEachMember: 8);

                if (!BucklingSettings.RestrainedAgainstWeakAxisDeflection() || !BucklingSettings.TwistRestrained) _fireCriticalBendingMomentCalculator.BuildModel(numberOfElementsInEachMember: 8);
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins: positive infinity when twist is restrained
        /// and the weak axis has a full restraint, or when no strong axis moment is nonzero after
        /// rounding to five decimals; 0 when the weak axis or torsion is unstable.
        /// </summary>
        private double CalculateCriticalBendingMoment(IEnumerable<SectionalForce> firstOrderSectionalForces, IEnumerable<Load> loads, bool useFireProperties, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A moment of 0.000004 everywhere rounds to 0, so no calculator runs and infinity is
            // returned.
            if (BucklingSettings.TwistRestrained && BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.Restraint)
                return double.PositiveInfinity;
            else if (!firstOrderSectionalForces.Any(item => System.Math.Round(item.StrongAxisBendingMoment, 5) != 0))
                return double.PositiveInfinity;
            else if (!WeakAxisIsStable())
                return 0;
            else if (!TorsionIsStable())
                return 0;
            else
            {
                // Only this branch uses a built calculator model, so the early returns above can
                // run even when that model was not built.
                if (useFireProperties)
                {
                    double mk = _fireCriticalBendingMomentCalculator.CalculateCriticalBendingMoment(firstOrderSectionalForces, loads, cancellationToken).CriticalBendingMoment;
                    return mk;
                }
                else
                {
                    double mk = _criticalBendingMomentCalculator.CalculateCriticalBendingMoment(firstOrderSectionalForces, loads, cancellationToken).CriticalBendingMoment;
                    return mk;
                }
            }
        }

        /// <summary>
        /// Returns 0 when the strong axis is restrained or when no normal force is negative after
        /// rounding to five decimals (−0.000004 rounds to 0 and counts as not negative). Returns
        /// infinity when StrongAxisIsStable is false, and 0 when ElongationIsStable is false.
        /// </summary>
        private double CalculateStrongAxisBucklingLength(IEnumerable<SectionalForce> firstOrderSectionalForces, bool useFireProperties, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (BucklingSettings.StrongAxisRestrained)
                return 0;
            else if (!firstOrderSectionalForces.Any(item => System.Math.Round(item.NormalForce, 5) < 0))
                return 0;
            else if (!StrongAxisIsStable())
                return System.Double.PositiveInfinity;
            else if (!ElongationIsStable())
                return 0;
            else
            {
                if (useFireProperties)
                {
                    // The buckling length comes from the critical load result together with the
                    // first-order forces.
                    MelsaBex.Library.Models.Results.CriticalLoadResult criticalLoadResult = _fireStrongAxisBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
                    double lBuckling = _fireStrongAxisBucklingLengthCalculator.GetBucklingLength(criticalLoadResult, firstOrderSectionalForces);
                    return lBuckling;
                }
                else
                {
                    MelsaBex.Library.Models.Results.CriticalLoadResult criticalLoadResult = _strongAxisBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
                    double lBuckling = _strongAxisBucklingLengthCalculator.GetBucklingLength(criticalLoadResult, firstOrderSectionalForces);
                    return lBuckling;
                }
            }
        }
        /// <summary>
        /// Uses the same checks as the strong axis method, with the weak axis restraint in place of
        /// the strong axis one. An unstable elongation gives infinity here, but it gives 0 for the
        /// strong axis.
        /// </summary>
        private double CalculateWeakAxisBucklingLength(IEnumerable<SectionalForce> firstOrderSectionalForces, bool useFireProperties, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.Restraint)
                return 0;
            else if (!firstOrderSectionalForces.Any(item => System.Math.Round(item.NormalForce, 5) < 0))
                return 0;
            else if (!WeakAxisIsStable())
                return System.Double.PositiveInfinity;
            else if (!ElongationIsStable())
                return System.Double.PositiveInfinity;
            else
            {
                if (useFireProperties)
                {
                    MelsaBex.Library.Models.Results.CriticalLoadResult criticalLoadResult = _fireWeakAxisBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
                    double lBuckling = _fireWeakAxisBucklingLengthCalculator.GetBucklingLength(criticalLoadResult, firstOrderSectionalForces);
                    return lBuckling;
                }
                else
                {
                    // With the false flag, the non-fire weak axis calculator gives the critical
                    // load and the length.
                    MelsaBex.Library.Models.Results.CriticalLoadResult criticalLoadResult = _weakAxisBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
                    double lBuckling = _weakAxisBucklingLengthCalculator.GetBucklingLength(criticalLoadResult, firstOrderSectionalForces);
                    return lBuckling;
                }
            }
        }

        /// <summary>
        /// Each load case is solved on its own in input order, and the results are returned as a
        /// read-only list.
        /// </summary>
        private IEnumerable<TimberLoadCaseResult> SolveLoadCases(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            List<TimberLoadCaseResult> testLoadResults = new List<TimberLoadCaseResult>();
            foreach (TimberLoadCase columnLoadCase in LoadCases)
            {
                testLoadResults.Add(SolveLoadCase(columnLoadCase, cancellationToken));
            }
            return testLoadResults.AsReadOnly();
        }

        private TimberLoadCaseResult SolveLoadCase(TimberLoadCase loadCase, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The loads are taken with a factor of 1 and go through the overridable
            // CalculateFirstOrderSectionalForces, not straight to the calculator.
            SectionalForcesResults sectionalForcesResults = CalculateFirstOrderSectionalForces(loadCase.GetCopyOfLoadsMultiplyedByFactor(1), cancellationToken);
            return new TimberLoadCaseResult(loadCase, sectionalForcesResults);
        }

        #endregion
    }
}
