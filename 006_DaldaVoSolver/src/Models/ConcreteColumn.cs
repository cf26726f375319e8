/*
 * Models a concrete column (or a wall, when flagged) and runs its whole analysis and design. The
 * constructor checks and stores the inputs, then creates the sectional force calculator and the
 * design adapter, both bound to this instance. Solve validates the model and rebuilds the
 * calculator's element model. It solves each load case first-order, and those load case results
 * then feed the long-term ratio of the all-loads case and of every ULS, SLS, ALS and fire
 * combination. Each combination gets second-order sectional forces, and the governing forces are
 * checked through the adapter. The adapter then merges every result into one overall designer and
 * section checker.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Calculators.ConcreteCalculators;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Exceptions;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations.Concrete;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Concrete;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using System.Text.Json;
using DaldaVo.Solver.Models.Imperfections;
using DaldaVo.Solver.Settings;
using BelveZa.Steel.Library;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models;
using BelveZa.Steel.Library.Enums;
using System.Linq;
using Exceptionless;

namespace DaldaVo.Solver.Models
{
    /// <summary>
    /// Adds concrete-specific inputs on top of Column: the section, cotTheta, buckling settings,
    /// load attack points and the wall flag, plus typed combination lists that shadow the base's
    /// untyped arguments.
    /// </summary>
    public class ConcreteColumn : Column
    {
        /// <summary>
        /// The same arguments also go to the base constructor. Each reference argument is
        /// null-checked again here and throws ArgumentNullException naming the parameter; the load
        /// attack points and the wall flag are stored unchecked.
        /// </summary>
        public ConcreteColumn(
            IEnumerable<ConcreteLoadCase> loadCases,
            IEnumerable<ConcreteLoadCombination> ulsLoadCombinations,
            IEnumerable<ConcreteSLSLoadCombination> slsLoadCombinations,
            IEnumerable<ConcreteLoadCombination> alsLoadCombinations,
            IEnumerable<ConcreteLoadCombination> fireLoadCombinations,
            IEnumerable<Support> supports,
            ConcreteDesignSettings designSettings,
            ConcreteBucklingSettings bucklingSettings,
            FireTimeSettings fireSettings,
            IConcreteSection section,
            double cotTheta,
            LoadAttackPoint strongAxisLoadAttackPoint,
            LoadAttackPoint weakAxisLoadAttackPoint,
            bool wall)
            : base(loadCases, ulsLoadCombinations, slsLoadCombinations, alsLoadCombinations, fireLoadCombinations, supports, designSettings, fireSettings)
        {
            DesignSettings = designSettings ?? throw new ArgumentNullException(nameof(designSettings));
            LoadCases = loadCases ?? throw new ArgumentNullException(nameof(loadCases));
            Section = section ?? throw new ArgumentNullException(nameof(section));
            FireSettings = fireSettings ?? throw new ArgumentNullException(nameof(fireSettings));
            ULSLoadCombinations = ulsLoadCombinations ?? throw new ArgumentNullException(nameof(ulsLoadCombinations));
            SLSLoadCombinations = slsLoadCombinations ?? throw new ArgumentNullException(nameof(slsLoadCombinations));
            ALSLoadCombinations = alsLoadCombinations ?? throw new ArgumentNullException(nameof(alsLoadCombinations));
            FireLoadCombinations = fireLoadCombinations ?? throw new ArgumentNullException(nameof(fireLoadCombinations));
            BucklingSettings = bucklingSettings ?? throw new ArgumentNullException(nameof(bucklingSettings));

            // NaN needs its own test because every comparison with NaN is false, so "cotTheta <=
            // 0" alone would let it through. The last test rejects positive infinity and
            // double.MaxValue itself. Example: 2.5 is accepted, while 0, -1, NaN and infinity all
            // throw.
            if (double.IsNaN(cotTheta) || cotTheta <= 0 || cotTheta >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(cotTheta), $"'{cotTheta}' is not a valid input");

            CotTheta = cotTheta;

            // Both helpers take this column, so they can read its section, settings and
            // combinations later during Solve.
            _designAdapter = new BelveZaConcreteAdapter(this);
            _sectionalForceCalculator = new ConcreteSectionalForceCalculator(this);

            StrongAxisLoadAttackPoint = strongAxisLoadAttackPoint;
            WeakAxisLoadAttackPoint = weakAxisLoadAttackPoint;
            Wall = wall;
        }

        public ConcreteDesignSettings DesignSettings { get; }
        public FireTimeSettings FireSettings { get; }
        public ConcreteBucklingSettings BucklingSettings { get; }
        public IConcreteSection Section { get; }
        public double CotTheta { get; }
        public IEnumerable<ConcreteLoadCombination> ULSLoadCombinations { get; }
        public IEnumerable<ConcreteSLSLoadCombination> SLSLoadCombinations { get; }
        public IEnumerable<ConcreteLoadCombination> ALSLoadCombinations { get; }
        public IEnumerable<ConcreteLoadCombination> FireLoadCombinations { get; }
        public IEnumerable<ConcreteLoadCase> LoadCases { get; }
        public LoadAttackPoint StrongAxisLoadAttackPoint { get; }
        public LoadAttackPoint WeakAxisLoadAttackPoint { get; }
        public bool Wall { get; }
        private readonly ConcreteSectionalForceCalculator _sectionalForceCalculator;
        private readonly BelveZaConcreteAdapter _designAdapter;
        /// <summary>
        /// Unlike the other two helpers, this one holds no reference to the column and gets all its
        /// input through method arguments.
        /// </summary>
        private readonly ConcreteLongTermRatioCalculator _longTermRatioCalculator = new();
        /// <summary>
        /// The order matters: load cases come first because their results are the input for the
        /// long-term ratios of all later stages. Cancellation is checked at entry, at the start of
        /// each stage and again before the design adapter merges the results.
        /// </summary>
        public override ConcreteColumnResult Solve(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ValidateModel();
            BuildCalculators();
            var loadCases = SolveLoadCases(cancellationToken);
            var allLoads = SolveAllLoads(loadCases, cancellationToken);
            var uls = SolveULSLoadCombinations(loadCases, cancellationToken);
            var sls = SolveSLSLoadCombinations(loadCases, cancellationToken);
            var als = SolveALSLoadCombinations(loadCases, cancellationToken);
            var fire = SolveFireLoadCombinations(loadCases, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            // The overall designer is built from all five result groups, and the section checker
            // is built from that designer, so these two calls must stay in this order.
            var overAllDesigner = _designAdapter.GetOverAllDesiger(allLoads, uls, sls, als, fire);
            var concreteChecker = _designAdapter.GetConcreteSectionChecker(overAllDesigner);
            // The self weight from Section.G is scaled by 9.82 before it goes into the result.
            var solution = new ConcreteColumnResult(allLoads, loadCases, uls, sls, als, fire, overAllDesigner, GetSelfWeight() * 9.82, concreteChecker);
            return solution;
        }
        /// <summary>
        /// The self weight is taken directly from the section's G value.
        /// </summary>
        internal override double GetSelfWeight() => Section.G;

        /// <summary>
        /// Returns the distance from location to the nearer end of the member span given by
        /// GetBeamLocation. Example: a span of 0 to 6 and a location of 1.5 give min(6 - 1.5, 1.5 -
        /// 0) = 1.5. A location outside the span yields a negative value.
        /// </summary>
        internal double GetAnchorageLengh(double location)
        {
            var (start, end) = GetBeamLocation();
            return Math.Min(end - location, location - start);
        }

        /// <summary>
        /// First-order forces for load cases are computed with uncracked stiffness, with no
        /// imperfection or long-term ratio involved.
        /// </summary>
        protected override ConcreteSectionalForcesResults CalculateFirstOrderSectionalForces(IEnumerable<Load> loads, CancellationToken cancellationToken)
        {
            return _sectionalForceCalculator.CalculateSectionalForcesUncracked(loads, cancellationToken);
        }

        /// <summary>
        /// Base validation runs first; the wall-specific rules are added only when Wall is true.
        /// </summary>
        protected override void ValidateModel()
        {
            base.ValidateModel();
            if (Wall) ValidateWall();
        }
        /// <summary>
        /// Whether all loads together get a real ULS check depends on the base's
        /// CheckULSForAllLoads. If it does, the long-term ratio comes from the load case results,
        /// the imperfection is fixed to the strong axis, and second-order ULS forces are checked.
        /// If not, uncracked first-order forces are only wrapped through CheckNothing, and no
        /// long-term ratio is stored.
        /// </summary>
        private ConcreteAllLoadsResults SolveAllLoads(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var allLoads = GetAllLoads();

            var needCheckULSForAllLoads = CheckULSForAllLoads();
            ConcreteAllLoadsResults maximalLoad;
            if (needCheckULSForAllLoads)
            {
                var ltr = _longTermRatioCalculator.CalculateLongTermRatioForAllLoads(loadCaseResults);
                var imperfectionModel = new ImperfectionModel(ImperfectionType.StrongAxis);
                // This uses the same second-order path as a ULS combination, but with a fixed
                // strong-axis imperfection instead of one taken from a combination.
                var strongAxisResults = _sectionalForceCalculator.CalculateConcreteSectionalSecondOrderForces(allLoads, ltr, imperfectionModel, ConcreteStiffness.ULS, cancellationToken);
                var strongAxisDesigner = _designAdapter.CheckULS(strongAxisResults.GetGoverningSectionalForcesResults().SectionalForces);
                maximalLoad = new ConcreteAllLoadsResults(strongAxisDesigner, strongAxisResults, true, ltr);
            }
            else
            {
                var results = _sectionalForceCalculator.CalculateSectionalForcesUncracked(allLoads, cancellationToken);
                var designer = _designAdapter.CheckNothing(results.SectionalForces);
                maximalLoad = new ConcreteAllLoadsResults(designer, results, false);
            }
            return maximalLoad;
        }

        /// <summary>
        /// Produces one result per ULS combination, in input order, as a read-only list; with no
        /// combinations the list is empty.
        /// </summary>
        private IEnumerable<ConcreteLoadCombinationResult> SolveULSLoadCombinations(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var combinations = new List<ConcreteLoadCombinationResult>();
            foreach (var loadCombination in ULSLoadCombinations)
            {
                combinations.Add(SolveULSLoadCombination(loadCombination, loadCaseResults, cancellationToken));
            }
            return combinations.AsReadOnly();
        }

        /// <summary>
        /// The long-term ratio depends on both the load case results and this combination. The
        /// imperfection type and factor come from the combination, forces are computed with ULS
        /// stiffness, and only the governing sectional forces are passed to the ULS check.
        /// </summary>
        private ConcreteLoadCombinationResult SolveULSLoadCombination(ConcreteLoadCombination loadCombination, IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            var longTermRatio = _longTermRatioCalculator.CalculateLongTermRatio(loadCaseResults, loadCombination);
            var imperfectionModel = new ImperfectionModel(loadCombination.ImperfectionType, loadCombination.ImperfectionFactor);
            cancellationToken.ThrowIfCancellationRequested();
            var loads = loadCombination.GetLoads();
            var strongAxisResults = _sectionalForceCalculator.CalculateConcreteSectionalSecondOrderForces(loads,
                longTermRatio, imperfectionModel,
            stiffnessType: ConcreteStiffness.ULS, cancellationToken);
            var strongAxisDesigner = _designAdapter.CheckULS(strongAxisResults.GetGoverningSectionalForcesResults().SectionalForces);
            var solution = new ConcreteLoadCombinationResult(strongAxisDesigner, loadCombination, strongAxisResults, true, longTermRatio);
            return solution;
        }

        /// <summary>
        /// Produces one result per SLS combination, in input order, as a read-only list; an empty
        /// input yields an empty list.
        /// </summary>
        private IEnumerable<ConcreteLoadCombinationResult> SolveSLSLoadCombinations(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var combinations = new List<ConcreteLoadCombinationResult>();
            foreach (var loadCombination in SLSLoadCombinations)
            {
                combinations.Add(SolveSLSLoadCombination(loadCombination, loadCaseResults, cancellationToken));
            }
            return combinations.AsReadOnly();
        }

        /// <summary>
        /// SLS analysis uses no imperfection (a model built from null) and SLS stiffness. The
        /// combination supplies every serviceability option: the deflection limit and its flag, the
        /// crack width check and its limit, and the stress check and its limit.
        /// </summary>
        private ConcreteLoadCombinationResult SolveSLSLoadCombination(ConcreteSLSLoadCombination loadCombination, IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var longTermRatio = _longTermRatioCalculator.CalculateLongTermRatio(loadCaseResults, loadCombination);
            var loads = loadCombination.GetLoads();
            var strongAxisResults = _sectionalForceCalculator.CalculateConcreteSectionalSecondOrderForces(loads, longTermRatio, new ImperfectionModel(null), ConcreteStiffness.SLS, cancellationToken);
            var strongAxisDesigner = _designAdapter.CheckSLS(strongAxisResults.GetGoverningSectionalForcesResults().SectionalForces, loadCombination.RelativeDeflectionLimit, loadCombination.CheckDeflection, loadCombination.CrackWidthCheck, loadCombination.StressCheck, loadCombination.StressLimit, loadCombination.CrackWidthLimit);
            var solution = new ConcreteLoadCombinationResult(strongAxisDesigner, loadCombination, strongAxisResults, true, longTermRatio);
            return solution;
        }

        /// <summary>
        /// Produces one result per fire combination, in input order; the fire sides have already
        /// been checked in ValidateWall when this is a wall.
        /// </summary>
        private IEnumerable<ConcreteLoadCombinationResult> SolveFireLoadCombinations(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var combinations = new List<ConcreteLoadCombinationResult>();
            foreach (var loadCombination in FireLoadCombinations)
            {
                combinations.Add(SolveFireLoadCombination(loadCombination, loadCaseResults, cancellationToken));
            }
            return combinations.AsReadOnly();
        }

        /// <summary>
        /// Same flow as a ULS combination, except that forces use fire stiffness and the governing
        /// forces go to the fire check.
        /// </summary>
        private ConcreteLoadCombinationResult SolveFireLoadCombination(ConcreteLoadCombination loadCombination, IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var longTermRatio = _longTermRatioCalculator.CalculateLongTermRatio(loadCaseResults, loadCombination);
            var imperfectionModel = new ImperfectionModel(loadCombination.ImperfectionType, loadCombination.ImperfectionFactor);
            var loads = loadCombination.GetLoads();
            var strongAxisResults = _sectionalForceCalculator.CalculateConcreteSectionalSecondOrderForces(loads, longTermRatio, imperfectionModel, ConcreteStiffness.Fire, cancellationToken);
            var strongAxisDesigner = _designAdapter.CheckFire(strongAxisResults.GetGoverningSectionalForcesResults().SectionalForces);
            var solution = new ConcreteLoadCombinationResult(strongAxisDesigner, loadCombination, strongAxisResults, true, longTermRatio);
            return solution;
        }

        /// <summary>
        /// Produces one result per ALS combination, in input order, as a read-only list.
        /// </summary>
        private IEnumerable<ConcreteLoadCombinationResult> SolveALSLoadCombinations(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var combinations = new List<ConcreteLoadCombinationResult>();
            foreach (var loadCombination in ALSLoadCombinations)
            {
                combinations.Add(SolveALSLoadCombination(loadCombination, loadCaseResults, cancellationToken));
            }
            return combinations.AsReadOnly();

        }

        /// <summary>
        /// Same flow as a ULS combination, except that forces use ALS stiffness and the governing
        /// forces go to the ALS check.
        /// </summary>
        private ConcreteLoadCombinationResult SolveALSLoadCombination(
            ConcreteLoadCombination loadCombination,
            IEnumerable<ConcreteLoadCaseResult> loadCaseResults,
            CancellationToken cancellationToken
        )
        {
            cancellationToken.ThrowIfCancellationRequested();

            var longTermRatio = _longTermRatioCalculator.CalculateLongTermRatio(loadCaseResults, loadCombination);
            var imperfectionModel = new ImperfectionModel(loadCombination.ImperfectionType, loadCombination.ImperfectionFactor);
            var loads = loadCombination.GetLoads();
            var strongAxisResults = _sectionalForceCalculator.CalculateConcreteSectionalSecondOrderForces(
                loads,
                longTermRatio,
                imperfectionModel,
                stiffnessType: ConcreteStiffness.ALS,
                cancellationToken
            );
            var strongAxisDesigner = _designAdapter.CheckALS(strongAxisResults.GetGoverningSectionalForcesResults().SectionalForces);
            var solution = new ConcreteLoadCombinationResult(strongAxisDesigner, loadCombination, strongAxisResults, true, longTermRatio);
            return solution;
        }

        /// <summary>
        /// Runs on every Solve, rebuilding the calculator's model with the element count from
        /// SolverSettings before any sectional forces are calculated.
        /// </summary>
        private void BuildCalculators()
        {
            _sectionalForceCalculator.BuildModel(SolverSettings.NumberOfElements);

        }


        /// <summary>
        /// Solves each load case separately, in input order; the read-only list is what every later
        /// stage uses to derive its long-term ratio.
        /// </summary>
        private IEnumerable<ConcreteLoadCaseResult> SolveLoadCases(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var results = new List<ConcreteLoadCaseResult>();
            foreach (var loadCase in LoadCases)
            {
                results.Add(SolveLoadCase(loadCase, cancellationToken));
            }
            return results.AsReadOnly();
        }

        /// <summary>
        /// A factor of 1 leaves the load magnitudes as defined in the case. The result is flagged
        /// false, the same flag used by the first-order branch of SolveAllLoads.
        /// </summary>
        private ConcreteLoadCaseResult SolveLoadCase(ConcreteLoadCase loadCase, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var results = CalculateFirstOrderSectionalForces(loadCase.GetCopyOfLoadsMultiplyedByFactor(1), cancellationToken);
            var concreteLoadCaseResult = new ConcreteLoadCaseResult(loadCase, results, false);
            return concreteLoadCaseResult;
        }

        /// <summary>
        /// Only the direction of a load is tested, and only when its magnitude is nonzero. A
        /// zero-force load in a forbidden direction therefore passes, and self weight is never
        /// rejected.
        /// </summary>
        private void ValidateWall()
        {
            foreach (var load in GetAllLoads())
            {
                switch (load)
                {
                    case PointLoad pointLoad:
                        // Point loads and distributed loads along the local y-axis are rejected.
                        if (pointLoad.Force != 0 && pointLoad.LoadDirection == LoadDirection.LocalYAxis)
                            throw new CalculationErrorException("A wall should only be loaded about the z-axis.");
                        break;
                    case PointMoment pointMoment:
                        // Point moments about the local z-axis are rejected.
                        if (pointMoment.Moment != 0 && pointMoment.MomentDirection == MomentDirection.LocalZAxis)
                            throw new CalculationErrorException("A wall should only be loaded about the z-axis.");
                        break;
                    case DistributedLoad distributedLoad:
                        // A distributed load is rejected when either end has a nonzero force, so a
                        // triangular load with only one nonzero end still counts.
                        if ((distributedLoad.EndForce != 0 || distributedLoad.StartForce != 0) && distributedLoad.LoadDirection == LoadDirection.LocalYAxis)
                            throw new CalculationErrorException("A wall should only be loaded about the z-axis.");
                        break;
                    case SelfWeight:
                        break;
                    default:
                        // Any other load type ends validation with a plain Exception rather than
                        // CalculationErrorException, so callers that catch only the latter will
                        // not handle it.
                        throw new Exception("Invalid load type");
                }
            }
            // Only ULS and fire combinations are checked here. All three weak-axis imperfection
            // variants are rejected.
            foreach (var lc in ULSLoadCombinations.Concat(FireLoadCombinations))
            {
                if (lc.ImperfectionType == ImperfectionType.WeakAxis || lc.ImperfectionType == ImperfectionType.PositiveWeakAxis || lc.ImperfectionType == ImperfectionType.NegativeWeakAxis)
                    throw new CalculationErrorException("A wall should only have imperfections about the z-axis");
            }
            // The fire-side rules apply only when there is at least one fire combination. Left and
            // right exposure are forbidden, and at least one of top or bottom must be exposed.
            if (FireLoadCombinations.Any())
            {
                if (FireSettings.RightSideIsFireExposed || FireSettings.LeftSideIsFireExposed) throw new CalculationErrorException("A wall should not have fire on the right or left side");
                if (!FireSettings.TopIsFireExposed && !FireSettings.BottomIsFireExposed) throw new Exception("Fire sides not set");
            }
        }
    }
}
