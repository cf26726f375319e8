/*
 * Collects the results of a timber design run. The self weight and all result lists go to the base
 * class, the four limit-state combination lists are copied into read-only lists, and the pass/fail
 * summaries are built once during construction. Design equations and the fire-reduced section are
 * fetched on demand from the designer collection passed in. Calculation warnings are gathered from
 * the per-combination results and merged without duplicates. The summaries are computed from
 * properties set earlier in the constructor, so those assignments must stay ahead of the summary
 * step.
 */
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models.Results.LoadCombinationResults.Timber;
using DaldaVo.Library.Models.Results.Summeries;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Models.Results;

public class DaldaVoTimberResult : DaldaVoResult
{
    /// <summary>
    /// Designer collection that each GetXDesignEquations call and GetSectionFireProperties delegate
    /// to; this class only stores it and never changes it.
    /// </summary>
    readonly BelveZaerWithLoadCombinationsCollection _polyDesinger;

    internal DaldaVoTimberResult(double selfWeight, AllLoadsTimberResult allLoadsResult, IEnumerable<LoadCaseResult> loadCaseResults,
        IEnumerable<ULSTimberLoadCombinationResult> uLSLoadCombinationResults, IEnumerable<SLSTimberLoadCombinationResult> slsLoadCombinationResults,
        IEnumerable<ALSTimberLoadCombinationResult> alsLoadCombinationResults, IEnumerable<FireTimberLoadCombinationResult> fireLoadCombinationResults,
        BelveZaerWithLoadCombinationsCollection polyDesinger) : base(selfWeight, allLoadsResult, loadCaseResults, uLSLoadCombinationResults,
            slsLoadCombinationResults, alsLoadCombinationResults, fireLoadCombinationResults)
    {
        _polyDesinger = polyDesinger;

        AllLoadsResult = allLoadsResult;

        // ToList copies each source sequence, so later changes to the caller's collections do not
        // reach these read-only lists.
        ULSLoadCombinationResults = uLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
        SLSLoadCombinationResults = slsLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(slsLoadCombinationResults));
        ALSLoadCombinationResults = alsLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(alsLoadCombinationResults));
        FireLoadCombinationResults = fireLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));

        // This step runs last because GetResultSummeries reads AllLoadsResult and
        // SLSLoadCombinationResults, which are assigned above. The summaries are fixed from here
        // on and are never recomputed.
        ResultSummaries = GetResultSummeries();
    }

    public AllLoadsTimberResult AllLoadsResult { get; }
    public IReadOnlyList<ULSTimberLoadCombinationResult> ULSLoadCombinationResults { get; }
    public IReadOnlyList<SLSTimberLoadCombinationResult> SLSLoadCombinationResults { get; }
    public IReadOnlyList<ALSTimberLoadCombinationResult> ALSLoadCombinationResults { get; }
    public IReadOnlyList<FireTimberLoadCombinationResult> FireLoadCombinationResults { get; }

    public IEnumerable<(ITimberCalculation Calculation, BelveZa.Library.Models.LoadCombination loadCombination)> GetULSDesignEquations()
    {
        return _polyDesinger.GetULSDesignEquations();
    }

    public IEnumerable<(ITimberCalculation Calculation, BelveZa.Library.Models.LoadCombination loadCombination)> GetSLSDesignEquations()
    {
        return _polyDesinger.GetSLSDesignEquations();
    }

    public IEnumerable<(ITimberCalculation Calculation, BelveZa.Library.Models.LoadCombination loadCombination)> GetALSDesignEquations()
    {
        return _polyDesinger.GetALSDesignEquations();
    }

    public IEnumerable<(ITimberCalculation Calculation, BelveZa.Library.Models.LoadCombination loadCombination)> GetFireDesignEquations()
    {
        return _polyDesinger.GetFireDesignEquations();
    }

    public Section4_2_2Base GetSectionFireProperties()
    {
        // The source yields tuples, so FirstOrDefault on an empty sequence gives a default tuple
        // whose section is null. Only the first entry's section is returned, and its load
        // combination is ignored.
        var (section, loadCombination) = _polyDesinger.GetFireReducedTimberSection().FirstOrDefault();
        return section;
    }

    public IEnumerable<string> GetCalculationWarnings()
    {
        // Each group is already de-duplicated; Distinct runs again to remove a warning text that
        // occurs in more than one limit state.
        return GetULSCalculationWarnings()
            .Concat(GetSLSCalculationWarnings())
            .Concat(GetALSCalculationWarnings())
            .Concat(GetFireCalculationWarnings())
            .Distinct();
    }

    public IEnumerable<string> GetULSCalculationWarnings()
    {
        // An empty list gives an empty sequence without touching any combination result.
        if (ULSLoadCombinationResults is null || !ULSLoadCombinationResults.Any())
            return [];

        return ULSLoadCombinationResults
            .SelectMany(item => item.GetCalculationWarnings())
            .Distinct();
    }

    public IEnumerable<string> GetSLSCalculationWarnings()
    {
        if (SLSLoadCombinationResults is null || !SLSLoadCombinationResults.Any())
            return [];

        return SLSLoadCombinationResults
            .SelectMany(item => item.GetCalculationWarnings())
            .Distinct();
    }

    public IEnumerable<string> GetALSCalculationWarnings()
    {
        if (ALSLoadCombinationResults is null || !ALSLoadCombinationResults.Any())
            return [];

        return ALSLoadCombinationResults
            .SelectMany(item => item.GetCalculationWarnings())
            .Distinct();
    }

    public IEnumerable<string> GetFireCalculationWarnings()
    {
        if (FireLoadCombinationResults is null || !FireLoadCombinationResults.Any())
            return [];

        return FireLoadCombinationResults
            .SelectMany(item => item.GetCalculationWarnings())
            .Distinct();
    }

    /// <summary>
    /// Builds the summary list in a fixed order: ULS, then the deflection summaries, then ALS, then
    /// fire. A limit state whose utilization comes back null gets no entry.
    /// </summary>
    private List<IResultSummery> GetResultSummeries()
    {
        List<IResultSummery> resultSummeriesHere = [];

        ULSSummery? uLSSummery = null;
        ALSSummery? aLSSummery = null;
        FireSummery? fireSummery = null;
        List<SLSDeflectionSummery> sLSDeflectionSummeries = [];

        var uLSUtilization = GetULSUtilization();
        if (uLSUtilization != null)
        {
            uLSSummery = new ULSSummery(uLSUtilization.Value);
        }

        // The all-loads deflection goes in first with no limit. Because its limit is null, it
        // never equals a combination's limit value and is never replaced below.
        if (AllLoadsResult.MaximumRelativeDeflection != null)
        {
            sLSDeflectionSummeries.Add(new SLSDeflectionSummery(AllLoadsResult.MaximumRelativeDeflection.Value, null));
        }

        // Keeps one deflection summary per distinct limit, holding the smallest relative
        // deflection seen for that limit. Example with limit 300 and combinations at 450, 380 and
        // 500: the first adds (450, 300); then 380 < 450 replaces it with (380, 300); then 500
        // leaves it unchanged. Combinations without a limit are skipped.
        foreach (var slsLoadCombinationResult in SLSLoadCombinationResults)
        {
            if (slsLoadCombinationResult.RelativeDeflectionLimit is not null)
            {
                var sLSDeflectionSummery = sLSDeflectionSummeries.FirstOrDefault(item => item.RelativeDeflectionLimit == slsLoadCombinationResult.RelativeDeflectionLimit.Value);
                if (sLSDeflectionSummery is not null && slsLoadCombinationResult.MaximumRelativeDeflection < sLSDeflectionSummery.RelativeDeflection)
                {
                    // Removing and then re-adding moves a replaced entry to the end of the list.
                    // As a result, deflection summaries end up ordered by when their final value
                    // was added, not by limit.
                    sLSDeflectionSummeries.Remove(sLSDeflectionSummery);
                    sLSDeflectionSummery = null;
                }

                if (sLSDeflectionSummery is null)
                {
                    sLSDeflectionSummeries.Add(new SLSDeflectionSummery(slsLoadCombinationResult.MaximumRelativeDeflection, slsLoadCombinationResult.RelativeDeflectionLimit.Value));
                }
            }
        }

        var aLSUtilization = GetALSUtilization();
        if (aLSUtilization != null)
        {
            aLSSummery = new ALSSummery(aLSUtilization.Value);
        }

        var fireUtilization = GetFireUtilization();
        if (fireUtilization != null)
        {
            fireSummery = new FireSummery(fireUtilization.Value);
        }

        if (uLSSummery is not null)
        {
            resultSummeriesHere.Add(uLSSummery);
        }

        resultSummeriesHere.AddRange(sLSDeflectionSummeries);

        if (aLSSummery is not null)
        {
            resultSummeriesHere.Add(aLSSummery);
        }

        if (fireSummery is not null)
        {
            resultSummeriesHere.Add(fireSummery);
        }

        return resultSummeriesHere;
    }
}
