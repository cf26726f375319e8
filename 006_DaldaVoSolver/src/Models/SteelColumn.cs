/*
 * Models a steel column and runs its full solve: first-order sectional forces for all loads
 * together, for each load case, and for each ULS, SLS, ALS and fire combination, followed by
 * stability results and design checks through the design adapter. The constructor validates inputs
 * and creates one calculator per concern, each holding this column. BuildCalculators must build
 * those models before any calculation, and Solve runs it right after ValidateModel. The ULS, ALS
 * and fire runs, and the ULS branch of the all-loads run, compute five stability results, reduce
 * them to a minimum critical load factor and pass both with the forces to the adapter. Each
 * stability result is positive infinity when its restraint is set or its action is absent, and
 * zero when a required stability check fails.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Calculators.SteelCalculators;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Steel;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using BelveZa.Steel.Material.Library.Models;
using MelsaBex.Library.Models.Results;
using MiviZo.Steel.Library.Models.Sections;

namespace DaldaVo.Solver.Models;

/// <summary>
/// Represents a steel column model, including geometry, materials, supports, load cases, load combinations, and solver settings.
/// </summary>
public class SteelColumn : Column
{
    /// <summary>
    /// Each calculator receives this column at construction but stays unbuilt until
    /// BuildCalculators calls its BuildModel during Solve. The critical moment calculator and the
    /// four buckling length calculators also receive the buckling settings passed to the
    /// constructor.
    /// </summary>
    private readonly SteelSectionalForceCalculator _sectionalForceCalculator;
    /// <summary>
    /// Used only for fire combinations, in place of the sectional force calculator, and built only
    /// when fire combinations exist.
    /// </summary>
    private readonly SteelFireCalculator _fireCalculator;
    private readonly SteelCriticalBendingMomentCalculator _criticalBendingMomentCalculator;
    private readonly SteelStrongAxisBucklingLengthCalculator _strongAxisBucklingLengthCalculator;
    private readonly SteelWeakAxisBucklingLengthCalculator _weakAxisBucklingLengthCalculator;
    private readonly SteelTwistBucklingLengthCalculator _twistBucklingLengthCalculator;
    private readonly SteelFlexuralTwistBucklingLengthCalculator _flexuralTwistBucklingLengthCalculator;
    /// <summary>
    /// Turns sectional forces and stability results into a design check for each limit state, and
    /// afterwards merges all run results into the overall summary and the section checker.
    /// </summary>
    private readonly BelveZaSteelAdapter _designAdapter;

    /// <summary>
    /// Initializes a new steel column with specified geometry, materials, supports, and load data.
    /// </summary>
    /// <param name="loadCases">The load cases.</param>
    /// <param name="ulsLoadCombinations">ULS load combinations.</param>
    /// <param name="slsLoadCombinations">SLS load combinations.</param>
    /// <param name="alsLoadCombinations">ALS load combinations.</param>
    /// <param name="fireLoadCombinations">Fire load combinations.</param>
    /// <param name="supports">Defined column supports.</param>
    /// <param name="steelGrade">Steel grade properties.</param>
    /// <param name="section">Cross-sectional geometry.</param>
    /// <param name="designSettings">Steel design code settings.</param>
    /// <param name="fireSettings">Fire design parameters.</param>
    /// <param name="bucklingSettings">Buckling restraint configuration.</param>
    public SteelColumn(IEnumerable<LoadCase> loadCases, IEnumerable<LoadCombination> ulsLoadCombinations,
        IEnumerable<ISLSLoadCombination> slsLoadCombinations, IEnumerable<LoadCombination> alsLoadCombinations,
        IEnumerable<LoadCombination> fireLoadCombinations, IEnumerable<Support> supports, SteelMaterial steelGrade, ISection section, SteelDesignSettings designSettings, FireSettings fireSettings, BucklingSettings bucklingSettings) : base(loadCases,
            ulsLoadCombinations, slsLoadCombinations, alsLoadCombinations, fireLoadCombinations, supports, designSettings, fireSettings)
    {
        // A null design settings, steel grade, section, supports or buckling settings argument
        // throws ArgumentNullException. The checks run in this order, so the first null argument
        // met names the exception.
        DesignSettings = designSettings ?? throw new ArgumentNullException(nameof(designSettings));
        SteelGrade = steelGrade ?? throw new ArgumentNullException(nameof(steelGrade));
        Section = section ?? throw new ArgumentNullException(nameof(section));
        if (supports == null) throw new ArgumentNullException(nameof(supports));
        // Distinct uses Support's default equality comparer, so two entries that compare equal are
        // rejected here, before the location test. Count enumerates the sequence again, so
        // supports must yield the same items on every pass.
        if (supports.Distinct().Count() != supports.Count())
            throw new ArgumentException("The same support is included more than once", nameof(supports));
        // Locations are compared with their own equality. Two different supports at the same
        // location, for example both at 0.0, give one distinct location for two supports and
        // throw.
        if (supports.Select(item => item.Location).Distinct().Count() != supports.Count())
            throw new ArgumentException("More than one support is placed in the same location", nameof(supports));
        // ToList copies the sequence, so later changes to the caller's collection do not reach the
        // column, and AsReadOnly blocks changes through Supports.
        Supports = supports.ToList().AsReadOnly();
        BucklingSettings = bucklingSettings ?? throw new ArgumentNullException(nameof(bucklingSettings));
        // The calculators are created only after every property above is assigned, so none of them
        // holds a reference to a half-initialized column.
        _sectionalForceCalculator = new SteelSectionalForceCalculator(this);
        _designAdapter = new BelveZaSteelAdapter(this);
        _fireCalculator = new SteelFireCalculator(this);
        _criticalBendingMomentCalculator = new SteelCriticalBendingMomentCalculator(this, bucklingSettings);
        _strongAxisBucklingLengthCalculator = new SteelStrongAxisBucklingLengthCalculator(this, bucklingSettings);
        _weakAxisBucklingLengthCalculator = new SteelWeakAxisBucklingLengthCalculator(this, bucklingSettings);
        _twistBucklingLengthCalculator = new SteelTwistBucklingLengthCalculator(this, bucklingSettings);
        _flexuralTwistBucklingLengthCalculator =
            new SteelFlexuralTwistBucklingLengthCalculator(this, bucklingSettings);
    }

    /// <summary>
    /// Gets the list of column supports.
    /// </summary>
    public IReadOnlyList<Support> Supports { get; }

    /// <summary>
    /// Gets the design settings for the steel analysis.
    /// </summary>
    public SteelDesignSettings DesignSettings { get; }

    /// <summary>
    /// Gets the steel material properties.
    /// </summary>
    public SteelMaterial SteelGrade { get; }

    /// <summary>
    /// Gets the cross-sectional properties of the column.
    /// </summary>
    public ISection Section { get; }

    /// <summary>
    /// Gets the buckling settings, including restraint conditions.
    /// </summary>
    public BucklingSettings BucklingSettings { get; }

    /// <summary>
    /// Solves the steel column and returns the calculation results.
    /// </summary>
    /// <param name="cancellationToken">Token for cancellation.</param>
    /// <returns>Calculation results of steel column.</returns>
    public override SteelColumnResult Solve(CancellationToken cancellationToken = default)
    {
        // Cancellation is checked here and again before the design summary, and each solve step
        // also checks the token itself.
        cancellationToken.ThrowIfCancellationRequested();
        ValidateModel();
        // Must run after ValidateModel and before every solve step, because the steps below call
        // calculators whose models are built here.
        BuildCalculators();
        // The all-loads run comes first, then the load cases, then each combination family. Every
        // step fills its list eagerly.
        var allLoadsResults = SolveAllLoads(cancellationToken);
        var loadCasesResults = SolveLoadCases(cancellationToken);
        // Each per-combination solver returns a SteelLoadCombinationResult stored as a
        // LoadCombinationResult, so Cast only restores the type. Cast is deferred, but it wraps an
        // already-filled list, so enumerating it repeats no solving.
        var ulsLoadCombinationsResults = SolveULSLoadCombinations(cancellationToken).Cast<SteelLoadCombinationResult>();
        var slsLoadCombinationsResults = SolveSLSLoadCombinations(cancellationToken).Cast<SteelLoadCombinationResult>();
        var alsLoadCombinationsResults = SolveALSLoadCombinations(cancellationToken).Cast<SteelLoadCombinationResult>();
        var fireLoadCombinationsResults = SolveFireLoadCombinations(cancellationToken).Cast<SteelLoadCombinationResult>();
        cancellationToken.ThrowIfCancellationRequested();
        // The summary is built from the all-loads, ULS, SLS, ALS and fire results. Load case
        // results go only into the returned result.
        var designSummary = _designAdapter.GetOverAllDesiger(allLoadsResults, ulsLoadCombinationsResults, slsLoadCombinationsResults, alsLoadCombinationsResults, fireLoadCombinationsResults);
        var steelSectionChecker = _designAdapter.GetSteelSectionChecker(designSummary);
        // The self weight from Section.G is multiplied by 9.82 as is. For example, G = 50 gives
        // 491.0 in the result.
        return new SteelColumnResult(allLoadsResults, loadCasesResults, ulsLoadCombinationsResults, slsLoadCombinationsResults, alsLoadCombinationsResults, fireLoadCombinationsResults, designSummary, GetSelfWeight() * 9.82, steelSectionChecker);
    }

    /// <summary>
    /// Calculates first order sectional forces for the supplied loads.
    /// </summary>
    protected override SectionalForcesResults CalculateFirstOrderSectionalForces(IEnumerable<Load> loads,
        CancellationToken cancellationToken)
    {
        // Override that lets the base class get first-order forces from the same calculator the
        // steel runs use. It relies on BuildCalculators having built that calculator's model.
        return _sectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);
    }

    internal override double GetSelfWeight()
    {
        // Returns the section's G value unscaled. Solve applies the 9.82 factor when filling the
        // result.
        return Section.G;
    }

    private SteelAllLoadsResults SolveAllLoads(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var allLoads = GetAllLoads();
        // When true, the full stability chain and the combined ULS and deflection check run. When
        // false, only sectional forces are computed and CheckNothing wraps them.
        var checkULS = CheckULSForAllLoads();
        SteelAllLoadsResults allLoadsResult;
        if (checkULS)
        {
            SectionalForcesResults sectionalForcesResults =
                _sectionalForceCalculator.CalculateFirstOrderSectionalForces(allLoads, cancellationToken);
            // The critical moment needs the loads as well as the forces, while the four normal
            // force results use only the forces.
            CriticalBendingMomentResult criticalBendingMomentResult =
                CalculateCriticalBendingMoment(
                    sectionalForcesResults.SectionalForces, allLoads, cancellationToken);
            CriticalNormalForceResult bendingTwistingFlexuralCriticalNormalForce
                = CalculateTwistingFlexuralCriticalNormalForce(sectionalForcesResults.SectionalForces,
                    cancellationToken);
            CriticalNormalForceResult bendingTwistingCriticalNormalForce =
                CalculateTwistingCriticalNormalForce(sectionalForcesResults.SectionalForces,
                    cancellationToken);
            CriticalNormalForceResult bendingStrongAxisCriticalNormalForce =
                CalculateStrongAxisCriticalNormalForce(sectionalForcesResults.SectionalForces,
                    cancellationToken);
            CriticalNormalForceResult bendingWeakAxisCriticalNormalForce =
                CalculateWeakAxisCriticalNormalForce(sectionalForcesResults.SectionalForces,
                    cancellationToken);
            // Reduces the five stability results to one factor through the same helper that every
            // ULS-type run uses.
            var minimumCriticalLoadFactor = ICriticalLoadResult.GetMinimumCriticalLoadFactor(
                criticalBendingMomentResult, bendingTwistingFlexuralCriticalNormalForce,
                bendingTwistingCriticalNormalForce, bendingStrongAxisCriticalNormalForce,
                bendingWeakAxisCriticalNormalForce);
            // The SLS verdict for all loads is computed from these same forces and passed into the
            // combined check together with the stability values.
            var checkSLS = CheckSLSForAllLoads(sectionalForcesResults.SectionalForces);
            // The twisting critical compression is passed before the flexural-twisting one, which
            // is the reverse of the calculation order above. CheckULS, CheckALS and CheckFire use
            // the same argument layout.
            BelveZa.Steel.Library.Models.BelveZaer belveZaer = _designAdapter.CheckULSAndDeflection(
                sectionalForcesResults.SectionalForces, criticalBendingMomentResult.CriticalBendingMoment,
                bendingTwistingCriticalNormalForce.CriticalCompression,
                bendingTwistingFlexuralCriticalNormalForce.CriticalCompression,
                bendingStrongAxisCriticalNormalForce.CriticalCompression,
                bendingWeakAxisCriticalNormalForce.CriticalCompression, minimumCriticalLoadFactor,
                checkSLS);
            allLoadsResult = new SteelAllLoadsResults(belveZaer, sectionalForcesResults);
        }
        else
        {
            SectionalForcesResults sectionalForcesResults =
                _sectionalForceCalculator.CalculateFirstOrderSectionalForces(allLoads, cancellationToken);
            // Only the sectional forces are handed over, so no stability calculator is used in
            // this branch.
            BelveZa.Steel.Library.Models.BelveZaer belveZaer =
                _designAdapter.CheckNothing(sectionalForcesResults.SectionalForces);
            allLoadsResult = new SteelAllLoadsResults(belveZaer, sectionalForcesResults);
        }
        return allLoadsResult;
    }

    /// <summary>
    /// Solves ULS combinations in input order. An empty set gives an empty read-only list.
    /// </summary>
    private IEnumerable<LoadCombinationResult> SolveULSLoadCombinations(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        List<LoadCombinationResult> loadCombinationResults = new();
        foreach (var ulsLoadCombination in ULSLoadCombinations)
        {
            loadCombinationResults.Add(SolveULSLoadCombination(ulsLoadCombination, cancellationToken));
        }
        return loadCombinationResults.AsReadOnly();
    }

    private IEnumerable<LoadCombinationResult> SolveSLSLoadCombinations(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        List<LoadCombinationResult> loadCombinationResults = new();
        // The explicit SLSLoadCombination type in foreach casts each ISLSLoadCombination, so an
        // element of any other implementation throws InvalidCastException.
        foreach (SLSLoadCombination slsLoadCombination in SLSLoadCombinations)
        {
            loadCombinationResults.Add(SolveSLSLoadCombination(slsLoadCombination, cancellationToken));
        }
        return loadCombinationResults.AsReadOnly();
    }

    private IEnumerable<LoadCombinationResult> SolveALSLoadCombinations(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        List<LoadCombinationResult> loadCombinationResults = new();
        // ALS combinations are solved in input order, like the ULS ones, but through the ALS
        // per-combination solver.
        foreach (var alsLoadCombination in ALSLoadCombinations)
        {
            loadCombinationResults.Add(SolveALSLoadCombination(alsLoadCombination, cancellationToken));
        }
        return loadCombinationResults.AsReadOnly();
    }

    private IEnumerable<LoadCombinationResult> SolveFireLoadCombinations(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        List<LoadCombinationResult> loadCombinationResults = new();
        // Fire combinations are solved in input order through SolveFireLoadCombination, which
        // needs the fire calculator's model built.
        foreach (var fireLoadCombination in FireLoadCombinations)
        {
            loadCombinationResults.Add(SolveFireLoadCombination(fireLoadCombination, cancellationToken));
        }
        return loadCombinationResults.AsReadOnly();
    }

    private SteelLoadCombinationResult SolveULSLoadCombination(LoadCombination loadCombination, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Steps: first-order forces for the combination's loads, then the five stability results
        // from those forces, then the minimum critical load factor, and finally the ULS design
        // check.
        var loads = loadCombination.GetLoads();
        SectionalForcesResults sectionalForcesResults = _sectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);
        CriticalBendingMomentResult criticalBendingMomentResult =
            CalculateCriticalBendingMoment(sectionalForcesResults.SectionalForces, loads, cancellationToken);
        CriticalNormalForceResult bendingTwistingFlexuralCriticalNormalForce =
            CalculateTwistingFlexuralCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingTwistingCriticalNormalForce =
            CalculateTwistingCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingStrongAxisCriticalNormalForce =
            CalculateStrongAxisCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingWeakAxisCriticalNormalForce =
            CalculateWeakAxisCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        var minimumCriticalLoadFactor = ICriticalLoadResult.GetMinimumCriticalLoadFactor(
            criticalBendingMomentResult, bendingTwistingFlexuralCriticalNormalForce, bendingTwistingCriticalNormalForce, bendingStrongAxisCriticalNormalForce, bendingWeakAxisCriticalNormalForce);
        BelveZa.Steel.Library.Models.BelveZaer belveZaer = _designAdapter.CheckULS(sectionalForcesResults.SectionalForces, criticalBendingMomentResult.CriticalBendingMoment,
            bendingTwistingCriticalNormalForce.CriticalCompression,
            bendingTwistingFlexuralCriticalNormalForce.CriticalCompression,
            bendingStrongAxisCriticalNormalForce.CriticalCompression,
            bendingWeakAxisCriticalNormalForce.CriticalCompression, minimumCriticalLoadFactor);
        // Target-typed new builds a SteelLoadCombinationResult from the check, the combination and
        // its forces.
        return new(belveZaer, loadCombination, sectionalForcesResults);
    }

    private SteelLoadCombinationResult SolveSLSLoadCombination(SLSLoadCombination loadCombination, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var loads = loadCombination.GetLoads();
        // The SLS run skips every stability calculation. It passes only the forces, the
        // combination's relative deflection limit and its CheckDeflection flag to the adapter.
        SectionalForcesResults sectionalForcesResults = _sectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);
        BelveZa.Steel.Library.Models.BelveZaer belveZaer = _designAdapter.CheckSLS(sectionalForcesResults.SectionalForces,
            loadCombination.RelativeDeflectionLimit, loadCombination.CheckDeflection);
        return new(belveZaer, loadCombination, sectionalForcesResults);
    }

    private SteelLoadCombinationResult SolveALSLoadCombination(LoadCombination loadCombination, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Same steps as SolveULSLoadCombination, differing only in the adapter's ALS check.
        var loads = loadCombination.GetLoads();
        SectionalForcesResults sectionalForcesResults = _sectionalForceCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);
        CriticalBendingMomentResult criticalBendingMomentResult =
            CalculateCriticalBendingMoment(sectionalForcesResults.SectionalForces, loads, cancellationToken);
        CriticalNormalForceResult bendingTwistingFlexuralCriticalNormalForce =
            CalculateTwistingFlexuralCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingTwistingCriticalNormalForce =
            CalculateTwistingCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingStrongAxisCriticalNormalForce =
            CalculateStrongAxisCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingWeakAxisCriticalNormalForce =
            CalculateWeakAxisCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        var minimumCriticalLoadFactor = ICriticalLoadResult.GetMinimumCriticalLoadFactor(
            criticalBendingMomentResult, bendingTwistingFlexuralCriticalNormalForce, bendingTwistingCriticalNormalForce, bendingStrongAxisCriticalNormalForce, bendingWeakAxisCriticalNormalForce);
        BelveZa.Steel.Library.Models.BelveZaer belveZaer = _designAdapter.CheckALS(sectionalForcesResults.SectionalForces, criticalBendingMomentResult.CriticalBendingMoment,
            bendingTwistingCriticalNormalForce.CriticalCompression,
            bendingTwistingFlexuralCriticalNormalForce.CriticalCompression,
            bendingStrongAxisCriticalNormalForce.CriticalCompression,
            bendingWeakAxisCriticalNormalForce.CriticalCompression, minimumCriticalLoadFactor);
        return new(belveZaer, loadCombination, sectionalForcesResults);
    }

    private SteelLoadCombinationResult SolveFireLoadCombination(LoadCombination loadCombination, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var loads = loadCombination.GetLoads();
        // Fire forces come from the fire calculator, not the sectional force calculator. The
        // stability results are then derived from those forces exactly as for ULS.
        SectionalForcesResults sectionalForcesResults = _fireCalculator.CalculateFirstOrderSectionalForces(loads, cancellationToken);
        CriticalBendingMomentResult criticalBendingMomentResult =
            CalculateCriticalBendingMoment(sectionalForcesResults.SectionalForces, loads, cancellationToken);
        CriticalNormalForceResult bendingTwistingFlexuralCriticalNormalForce =
            CalculateTwistingFlexuralCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingTwistingCriticalNormalForce =
            CalculateTwistingCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingStrongAxisCriticalNormalForce =
            CalculateStrongAxisCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        CriticalNormalForceResult bendingWeakAxisCriticalNormalForce =
            CalculateWeakAxisCriticalNormalForce(sectionalForcesResults.SectionalForces, cancellationToken);
        var minimumCriticalLoadFactor = ICriticalLoadResult.GetMinimumCriticalLoadFactor(
            criticalBendingMomentResult, bendingTwistingFlexuralCriticalNormalForce, bendingTwistingCriticalNormalForce, bendingStrongAxisCriticalNormalForce, bendingWeakAxisCriticalNormalForce);
        BelveZa.Steel.Library.Models.BelveZaer belveZaer = _designAdapter.CheckFire(sectionalForcesResults.SectionalForces, criticalBendingMomentResult.CriticalBendingMoment,
            bendingTwistingCriticalNormalForce.CriticalCompression,
            bendingTwistingFlexuralCriticalNormalForce.CriticalCompression,
            bendingStrongAxisCriticalNormalForce.CriticalCompression,
            bendingWeakAxisCriticalNormalForce.CriticalCompression, minimumCriticalLoadFactor);
        return new(belveZaer, loadCombination, sectionalForcesResults);
    }

    private void BuildCalculators()
    {
        // The sectional force model is always built, since every run, including SLS and load
        // cases, computes first-order forces with it.
        _sectionalForceCalculator.BuildModel();
        // && binds tighter than ||, so the stability calculators are built when any ULS, fire or
        // ALS combination exists, or when there are neither SLS nor fire combinations. Example:
        // SLS combinations alone skip them, and no combinations at all build them.
        if (ULSLoadCombinations.Any() || FireLoadCombinations.Any() || ALSLoadCombinations.Any() ||
            !SLSLoadCombinations.Any() && !FireLoadCombinations.Any())
        {
            // Each build condition is the exact negation of the restraint test that makes the
            // matching Calculate method return early, so a calculator is built when that method
            // can reach it. The critical moment calculator is skipped only when both twist and the
            // weak axis are restrained.
            if (!BucklingSettings.TwistRestrained ||
                BucklingSettings.WeakAxisRestrained != Enums.WeakAxisRestraint.Restraint)
                _criticalBendingMomentCalculator.BuildModel();
            if (!BucklingSettings.StrongAxisRestrained) _strongAxisBucklingLengthCalculator.BuildModel();
            if (BucklingSettings.WeakAxisRestrained != Enums.WeakAxisRestraint.Restraint)
                _weakAxisBucklingLengthCalculator.BuildModel();
            if (!BucklingSettings.TwistRestrained) _twistBucklingLengthCalculator.BuildModel();

            // Flexural-twisting is skipped only when all three restraints hold, mirroring the
            // early return in CalculateTwistingFlexuralCriticalNormalForce.
            if (!BucklingSettings.TwistRestrained ||
                BucklingSettings.WeakAxisRestrained != Enums.WeakAxisRestraint.Restraint ||
                !BucklingSettings.StrongAxisRestrained)
                _flexuralTwistBucklingLengthCalculator.BuildModel();
        }

        // The fire calculator is used only by SolveFireLoadCombination, so its model is built only
        // when fire combinations exist.
        if (FireLoadCombinations.Any())
        {
            _fireCalculator.BuildModel();
        }
    }

    private CriticalBendingMomentResult CalculateCriticalBendingMoment(
        IEnumerable<SectionalForce> firstOrderSectionalForces, IEnumerable<Load> loads,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Full twist and weak-axis restraint returns positive infinity in both fields, and the
        // calculator is never called.
        if (BucklingSettings.TwistRestrained &&
            BucklingSettings.WeakAxisRestrained == Enums.WeakAxisRestraint.Restraint)
            return new CriticalBendingMomentResult(double.PositiveInfinity, double.PositiveInfinity);
        // Moments are rounded to 5 decimals before the zero test, so 0.000004 counts as zero. If
        // no section has a nonzero strong-axis moment, infinity is returned.
        if (!firstOrderSectionalForces.Any(item => Math.Round(item.StrongAxisBendingMoment, 5) != 0))
            return new CriticalBendingMomentResult(double.PositiveInfinity, double.PositiveInfinity);
        // A failed weak-axis or torsion stability check gives zero in both fields. It is tested
        // only after the restraint and moment checks have passed.
        if (!WeakAxisIsStable() || !TorsionIsStable()) return new CriticalBendingMomentResult(0, 0);
        return
            _criticalBendingMomentCalculator.CalculateCriticalBendingMoment(firstOrderSectionalForces, loads,
                cancellationToken);
    }

    private CriticalNormalForceResult CalculateStrongAxisCriticalNormalForce(
        IEnumerable<SectionalForce> firstOrderSectionalForces, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (BucklingSettings.StrongAxisRestrained)
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
        // A negative rounded normal force counts as compression, and -0.000004 rounds to zero and
        // does not count. Without compression, infinity is returned before stability is checked.
        if (!firstOrderSectionalForces.Any(item => Math.Round(item.NormalForce, 5) < 0))
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
        // Needs both strong-axis and elongation stability. Either failing gives zero.
        if (!StrongAxisIsStable() || !ElongationIsStable()) return new CriticalNormalForceResult(0, 0);
        // The eigenvalue result is turned into critical normal forces using the same first-order
        // forces.
        CriticalLoadResult eigenvalueResults =
            _strongAxisBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
        return
            _strongAxisBucklingLengthCalculator.GetCriticalNormalForce(eigenvalueResults, firstOrderSectionalForces);
    }

    private CriticalNormalForceResult CalculateWeakAxisCriticalNormalForce(
        IEnumerable<SectionalForce> firstOrderSectionalForces, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (BucklingSettings.WeakAxisRestrained == Enums.WeakAxisRestraint.Restraint)
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
        if (!firstOrderSectionalForces.Any(item => Math.Round(item.NormalForce, 5) < 0))
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
        // Same order as the strong-axis method (restraint, compression, stability), but with
        // weak-axis stability.
        if (!WeakAxisIsStable() || !ElongationIsStable()) return new CriticalNormalForceResult(0, 0);
        CriticalLoadResult eigenvalueResults =
            _weakAxisBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
        return
            _weakAxisBucklingLengthCalculator.GetCriticalNormalForce(eigenvalueResults, firstOrderSectionalForces);
    }

    private CriticalNormalForceResult CalculateTwistingCriticalNormalForce(IEnumerable<SectionalForce> firstOrderSectionalForces,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (BucklingSettings.TwistRestrained)
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
        // Torsion stability is tested before compression here, so unstable torsion gives zero even
        // without compression. The strong and weak axis methods check compression first.
        if (!TorsionIsStable()) return new CriticalNormalForceResult(0, 0);
        if (!firstOrderSectionalForces.Any(item => Math.Round(item.NormalForce, 5) < 0))
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
        CriticalLoadResult eigenvalueResults =
            _twistBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
        return
            _twistBucklingLengthCalculator.GetCriticalNormalForce(eigenvalueResults, firstOrderSectionalForces);
    }

    private CriticalNormalForceResult CalculateTwistingFlexuralCriticalNormalForce(
        IEnumerable<SectionalForce> firstOrderSectionalForces, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Returns infinity only when all three restraints hold. Any free direction lets the
        // flexural-twisting calculation proceed.
        if (BucklingSettings.TwistRestrained &&
            BucklingSettings.WeakAxisRestrained == Enums.WeakAxisRestraint.Restraint &&
            BucklingSettings.StrongAxisRestrained)
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
        // All three stability checks come before the compression test, so any failure gives zero
        // even when no section is in compression.
        if (!TorsionIsStable() || !WeakAxisIsStable() || !StrongAxisIsStable())
            return new CriticalNormalForceResult(0, 0);
        if (!firstOrderSectionalForces.Any(item => Math.Round(item.NormalForce, 5) < 0))
            return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);

        CriticalLoadResult eigenvalueResults =
            _flexuralTwistBucklingLengthCalculator.CalculateCriticalLoadResult(firstOrderSectionalForces, cancellationToken);
        return
            _flexuralTwistBucklingLengthCalculator.GetCriticalNormalForce(eigenvalueResults,
                firstOrderSectionalForces);
    }
}
