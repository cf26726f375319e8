/*
 * Gathers the concrete analysis outcome of one calculation: the all-loads result, the load-case
 * results, the ULS, SLS, ALS and fire load-combination results, a designer collection and a
 * section checker. Queries for design equations, creep, shrinkage and the fire-reduced section are
 * forwarded to the designer collection. Section-check messages come from the checker, and warnings
 * are gathered from the combination results. The constructor copies the combination sequences and
 * then builds the result summaries once, so the summaries reflect the state at construction time.
 */
using DaldaVo.Library.Models.Results.LoadCombinationResults.Concrete;
using DaldaVo.Library.Models.Results.Summeries;
using BelveZa.Concrete.Library.EN1992_1_1;
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using BelveZa.Library.Models;
using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;


namespace DaldaVo.Library.Models.Results;

public class DaldaVoConcreteResult : DaldaVoResult
{
    /// <summary>
    /// Answers the design-equation, creep, shrinkage and fire-reduced-section queries below.
    /// </summary>
    private readonly BelveZaerWithLoadCombinationsCollection _polyDesinger;
    private readonly IConcreteSectionChecker _sectionChecker;

    internal DaldaVoConcreteResult(double selfWeight,
        AllLoadsConcreteResult allLoadsResult,
        IEnumerable<LoadCaseResult> loadCaseResults,
        IEnumerable<ULSConcreteLoadCombinationResult> uLSLoadCombinationResults,
        IEnumerable<SLSConcreteLoadCombinationResult> sLSLoadCombinationResults,
        IEnumerable<ALSConcreteLoadCombinationResult> aLSLoadCombinationResults,
        IEnumerable<FireConcreteLoadCombinationResult> fireLoadCombinationResults,
        BelveZaerWithLoadCombinationsCollection polyDesinger,
        IConcreteSectionChecker sectionChecker)
        : base(selfWeight,
              allLoadsResult,
              loadCaseResults,
              uLSLoadCombinationResults,
              sLSLoadCombinationResults,
              aLSLoadCombinationResults,
              fireLoadCombinationResults)
    {
        _polyDesinger = polyDesinger;

        AllLoadsResult = allLoadsResult;

        // Each combination sequence is copied into a read-only list, so later changes to the
        // caller's sequence do not show here. A null sequence throws.
        ULSLoadCombinationResults = uLSLoadCombinationResults?.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
        SLSLoadCombinationResults = sLSLoadCombinationResults?.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(sLSLoadCombinationResults));
        ALSLoadCombinationResults = aLSLoadCombinationResults?.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(aLSLoadCombinationResults));
        FireLoadCombinationResults = fireLoadCombinationResults?.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));

        _sectionChecker = sectionChecker ?? throw new ArgumentNullException(nameof(sectionChecker));

        // Runs last because it reads AllLoadsResult and SLSLoadCombinationResults, which must
        // already be assigned.
        ResultSummaries = GetResultSummeries();
    }

    public AllLoadsConcreteResult AllLoadsResult { get; }
    public IReadOnlyList<ULSConcreteLoadCombinationResult> ULSLoadCombinationResults { get; }
    public IReadOnlyList<SLSConcreteLoadCombinationResult> SLSLoadCombinationResults { get; }
    public IReadOnlyList<ALSConcreteLoadCombinationResult> ALSLoadCombinationResults { get; }
    public IReadOnlyList<FireConcreteLoadCombinationResult> FireLoadCombinationResults { get; }

    /// <summary>
    /// Returns all the ULS Design Equations of the Calculation.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<(IConcreteCalculation, LoadCombination)> GetULSDesignEquations()
    {
        return _polyDesinger.GetULSDesignEquations();
    }

    /// <summary>
    /// Returns all SLS Design Equations of the Calculation.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<(IConcreteCalculation, LoadCombination)> GetSLSDesignEquations()
    {
        return _polyDesinger.GetSLSDesignEquations();
    }

    /// <summary>
    /// Returns all ALS Design Equations of the Calculation.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<(IConcreteCalculation, LoadCombination)> GetALSDesignEquations()
    {
        return _polyDesinger.GetALSDesignEquations();
    }

    /// <summary>
    /// Returns all Fire Design Equations of the Calculation.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<(IConcreteCalculation, LoadCombination)> GetFireDesignEquations()
    {
        return _polyDesinger.GetFireDesignEquations();
    }


    /// <summary>
    /// Returns the final creep coefficient.
    /// </summary>
    /// <returns></returns>
    public AnnexB GetFinalCreepCoefficient()
    {
        // Only the first element of the first entry is returned, and any further entries from the
        // designer collection are ignored. The shrinkage and fire-section getters below do the
        // same.
        return _polyDesinger.GetFinalCreepCoefficient().FirstOrDefault().Item1;
    }

    /// <summary>
    /// Returns the shrinkage strain.
    /// </summary>
    /// <returns></returns>
    public Section3_1_4_ShrinkageStrain GetShrinkageStrain()
    {
        return _polyDesinger.GetShrinkageStrain().FirstOrDefault().Item1;
    }

    /// <summary>
    /// Returns the fire-reduced section helpers from the first entry only, like the creep and
    /// shrinkage getters.
    /// </summary>
    public ReducedConcreteSectionHelpers GetReducedConcreteSectionHelpers()
    {
        return _polyDesinger.GetFireReducedConcreteSection().FirstOrDefault().Item1;
    }

    /// <summary>
    ///  Returns the checked calculations as tuple OKMessages, ErorMessages, CriticalErorrMessages.
    /// </summary>
    /// <returns></returns>
    public (List<string> OKMessages, List<string> ErrorMessages, List<string> CriticalErrorMessages) GetSectionChecks()
    {
        // The three lists are read from the checker at call time, so the messages reflect the
        // checker's state when this is called.
        return (_sectionChecker.OKMessages, _sectionChecker.ErrorMessages, _sectionChecker.CriticalErrorMessages);
    }

    public IConcreteSectionChecker GetConcreteSectionChecker()
    {
        return _sectionChecker;
    }

    /// <summary>
    /// Returnes the messages of possible warnings in the calculation.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<string> GetCalculationWarnings()
    {
        // ULS, SLS and fire warnings are joined and deduplicated across groups. ALS warnings are
        // available only through GetALSCalculationWarnings.
        return GetULSCalculationWarnings().Concat(GetSLSCalculationWarnings()).Concat(GetFireCalculationWarnings()).Distinct();
    }

    public IEnumerable<string> GetULSCalculationWarnings()
    {
        // An empty group yields an empty array. Otherwise the warnings of every combination in the
        // group are flattened and duplicates are removed. The SLS, ALS and fire methods follow the
        // same pattern.
        if (ULSLoadCombinationResults is null || !ULSLoadCombinationResults.Any()) return Array.Empty<string>();

        return ULSLoadCombinationResults.SelectMany(item => item.GetCalculationWarnings()).Distinct();
    }

    public IEnumerable<string> GetSLSCalculationWarnings()
    {
        if (SLSLoadCombinationResults is null || !SLSLoadCombinationResults.Any()) return Array.Empty<string>();

        return SLSLoadCombinationResults.SelectMany(item => item.GetCalculationWarnings()).Distinct();
    }

    public IEnumerable<string> GetALSCalculationWarnings()
    {
        if (ALSLoadCombinationResults is null || !ALSLoadCombinationResults.Any()) return Array.Empty<string>();

        return ALSLoadCombinationResults.SelectMany(item => item.GetCalculationWarnings()).Distinct();
    }

    public IEnumerable<string> GetFireCalculationWarnings()
    {
        if (FireLoadCombinationResults is null || !FireLoadCombinationResults.Any()) return Array.Empty<string>();

        return FireLoadCombinationResults.SelectMany(item => item.GetCalculationWarnings()).Distinct();
    }

    /// <summary>
    /// Builds the summaries in a fixed order: ULS, SLS deflection, SLS crack width, SLS relative
    /// stress, ALS, fire. ULS, ALS and fire each add at most one entry, and only when their
    /// utilization has a value. The SLS kinds keep one entry per distinct limit value.
    /// </summary>
    private List<IResultSummery> GetResultSummeries()
    {
        List<IResultSummery> resultSummeries = [];

        ULSSummery ULSSummery = null;
        ALSSummery ALSSummery = null;
        FireSummery FireSummery = null;

        List<SLSDeflectionSummery> sLSDeflectionSummeries = [];
        List<SLSCrackWidthSummery> sLSCrackWidthSummeries = [];
        List<SLSRelativeStressSummery> sLSRelativeStressSummeries = [];

        var uLSUtilization = GetULSUtilization();

        if (uLSUtilization.HasValue)
        {
            ULSSummery = new ULSSummery(uLSUtilization.Value);
        }

        // The all-loads deflection is stored with a null limit, so the limit lookups below never
        // match it and it is never replaced.
        if (AllLoadsResult.MaximumRelativeDeflection.HasValue)
        {
            sLSDeflectionSummeries.Add(new SLSDeflectionSummery(AllLoadsResult.MaximumRelativeDeflection.Value, null));
        }

        foreach (SLSConcreteLoadCombinationResult slsLoadCombinationResult in SLSLoadCombinationResults)
        {
            if (slsLoadCombinationResult.RelativeDeflectionLimit != null)
            {
                // One deflection summary is kept per limit. A later combination replaces it only
                // when its maximum relative deflection is smaller. Example: limit 250 with
                // deflections 300 then 200 leaves one summary of 200, while 200 then 300 keeps the
                // 200.
                var sLSDeflectionSummary = sLSDeflectionSummeries.FirstOrDefault(item => item.RelativeDeflectionLimit == slsLoadCombinationResult.RelativeDeflectionLimit.Value);

                if (sLSDeflectionSummary != null && slsLoadCombinationResult.MaximumRelativeDeflection < sLSDeflectionSummary.RelativeDeflection)
                {
                    // Removing the entry and nulling the variable lets the shared add step below
                    // create the replacement, which moves that summary to the end of its list.
                    sLSDeflectionSummeries.Remove(sLSDeflectionSummary);
                    sLSDeflectionSummary = null;
                }

                if (sLSDeflectionSummary is null)
                {
                    sLSDeflectionSummeries.Add(new SLSDeflectionSummery(slsLoadCombinationResult.MaximumRelativeDeflection, slsLoadCombinationResult.RelativeDeflectionLimit.Value));
                }
            }

            if (slsLoadCombinationResult.CrackWidthLimit != null)
            {
                // Crack width keeps the largest value per limit. Example: limit 0.3 with widths
                // 0.20 then 0.25 removes the 0.20 entry and adds 0.25. Equal widths keep the
                // earlier entry.
                var sLSCrackWidthSummary = sLSCrackWidthSummeries.FirstOrDefault(item => item.CrackWidthLimit == slsLoadCombinationResult.CrackWidthLimit.Value);

                if (sLSCrackWidthSummary != null && slsLoadCombinationResult.CrackWidth > sLSCrackWidthSummary.CrackWidth)
                {
                    sLSCrackWidthSummeries.Remove(sLSCrackWidthSummary);
                    sLSCrackWidthSummary = null;
                }

                if (sLSCrackWidthSummary is null)
                {
                    sLSCrackWidthSummeries.Add(new SLSCrackWidthSummery(slsLoadCombinationResult.CrackWidth, slsLoadCombinationResult.CrackWidthLimit.Value));
                }
            }

            if (slsLoadCombinationResult.RelativeStressLimit != null)
            {
                // Relative stress follows the crack-width rule and keeps the highest stress per
                // limit value.
                var sLSRelativeStressSummary = sLSRelativeStressSummeries.FirstOrDefault(item => item.RelativeStressLimit == slsLoadCombinationResult.RelativeStressLimit.Value);

                if (sLSRelativeStressSummary != null && slsLoadCombinationResult.RelativeStress > sLSRelativeStressSummary.RelativeStress)
                {
                    sLSRelativeStressSummeries.Remove(sLSRelativeStressSummary);
                    sLSRelativeStressSummary = null;
                }

                if (sLSRelativeStressSummary is null)
                {
                    sLSRelativeStressSummeries.Add(new SLSRelativeStressSummery(slsLoadCombinationResult.RelativeStress, slsLoadCombinationResult.RelativeStressLimit.Value));
                }
            }
        }

        var aLSUtilization = GetALSUtilization();

        if (aLSUtilization.HasValue)
        {
            ALSSummery = new ALSSummery(aLSUtilization.Value);
        }

        var fireUtilization = GetFireUtilization();

        if (fireUtilization.HasValue)
        {
            FireSummery = new FireSummery(fireUtilization.Value);
        }

        if (ULSSummery != null)
        {
            resultSummeries.Add(ULSSummery);
        }

        resultSummeries.AddRange(sLSDeflectionSummeries);
        resultSummeries.AddRange(sLSCrackWidthSummeries);
        resultSummeries.AddRange(sLSRelativeStressSummeries);

        if (ALSSummery != null)
        {
            resultSummeries.Add(ALSSummery);
        }

        if (FireSummery != null)
        {
            resultSummeries.Add(FireSummery);
        }

        return resultSummeries;
    }
}
