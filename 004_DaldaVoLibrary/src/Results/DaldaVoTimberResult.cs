/*
 * Gathers the timber design outcome of one member: the all-loads result, the ULS, SLS and fire
 * results for each load combination, and a designer collection that supplies design calculations
 * and the fire-reduced section when asked. The constructor hands everything to the base class and
 * keeps its own read-only copies of the combination lists. Only then does it build the summary
 * list, because that step reads AllLoadsResult and the SLS list. The summaries come out in a fixed
 * order: at most one ULS entry, then the deflection entries, then at most one fire entry.
 */
using DaldaVo.Library.Results.LoadCombinationResults.Timber;
using DaldaVo.Library.Results.Summeries;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Library.Results;

public class DaldaVoTimberResult : DaldaVoResult
{
    /// <summary>
    /// Kept so the design-equation and fire-section getters can query it again after construction;
    /// nothing in this class changes it.
    /// </summary>
    private readonly BelveZaerWithLoadCombinationsCollection _polyDesinger;

    internal DaldaVoTimberResult(double selfWeight, AllLoadsTimberResult allLoadsResult,
        IEnumerable<LoadCaseResult> loadCaseResults,
        IEnumerable<DaldaVo.Library.Results.LoadCombinationResults.Timber.ULSTimberLoadCombinationResult> uLSLoadCombinationResults,
        IEnumerable<DaldaVo.Library.Results.LoadCombinationResults.Timber.SLSTimberLoadCombinationResult> slsLoadCombinationResults,
        IEnumerable<DaldaVo.Library.Results.LoadCombinationResults.Timber.FireTimberLoadCombinationResult> fireLoadCombinationResults,
        BelveZaerWithLoadCombinationsCollection polyDesinger)
        : base(selfWeight, allLoadsResult, loadCaseResults, uLSLoadCombinationResults, slsLoadCombinationResults, fireLoadCombinationResults)
    {
        _polyDesinger = polyDesinger;
        AllLoadsResult = allLoadsResult;
        // Each list is materialised once with ToList, so later reads do not enumerate the caller's
        // sequence again.
        ULSLoadCombinationResults = uLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
        SLSLoadCombinationResults = slsLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(slsLoadCombinationResults));
        FireLoadCombinationResults = fireLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));

        ResultSummeries = GetResultSummeries();
    }

    public AllLoadsTimberResult AllLoadsResult { get; }
    public IReadOnlyList<LoadCombinationResults.Timber.ULSTimberLoadCombinationResult> ULSLoadCombinationResults { get; }
    public IReadOnlyList<LoadCombinationResults.Timber.SLSTimberLoadCombinationResult> SLSLoadCombinationResults { get; }
    public IReadOnlyList<DaldaVo.Library.Results.LoadCombinationResults.Timber.FireTimberLoadCombinationResult> FireLoadCombinationResults { get; }

    public IEnumerable<( ITimberCalculation DesignCalculation, LoadCombination LoadCombination)> GetULSDesignEquations()
    {
        return _polyDesinger.GetULSDesignEquations();
    }

    public IEnumerable<( ITimberCalculation DesignCalculation, LoadCombination LoadCombination)> GetSLSDesignEquations()
    {
        return _polyDesinger.GetSLSDesignEquations();
    }

    public IEnumerable<( ITimberCalculation DesignCalculation, LoadCombination LoadCombination)> GetFireDesignEquations()
    {
        return _polyDesinger.GetFireDesignEquations();
    }

    public Section4_2_2Base GetSectionFireProperties()
    {
        // Only the first fire-reduced section is used, and any further ones are ignored.
        var fireTimberSection = _polyDesinger.GetFireReducedTimberSection().FirstOrDefault();

        return fireTimberSection.SectionProperties;
    }

    private List<IResultSummery> GetResultSummeries()
    {
        var resultSummeries = new List<IResultSummery>();

        Summeries.ULSSummery? ulsSummery = null;
        Summeries.FireSummery? fireSummery = null;

        List<Summeries.SLSDeflectionSummery> slsDeflectionSummaries = new();

        var ulsUtilizations = GetULSUtilization();
        if (ulsUtilizations != null)
        {
            ulsSummery = new Summeries.ULSSummery(ulsUtilizations.Value);
        }

        // This entry from all loads has a null limit, so the limit match in the loop below never
        // finds it and it is never replaced.
        if (AllLoadsResult.MaximumRelativeDeflection != null)
            slsDeflectionSummaries.Add(new(AllLoadsResult.MaximumRelativeDeflection.Value, null));

        // Keeps one entry per deflection limit, holding the smallest relative deflection among the
        // combinations with that limit. Example: limit 300 with combinations giving 450, then 350,
        // then 500 ends with a single entry of 350, since 350 replaces 450 and 500 is not smaller.
        // Combinations without a limit are skipped.
        foreach (var slsLoadCombinationResult in SLSLoadCombinationResults)
        {
            if (slsLoadCombinationResult.RelativeDeflectionLimit != null)
            {
                var item = slsDeflectionSummaries.FirstOrDefault(item => item.RelativeDeflectionLimit == slsLoadCombinationResult.RelativeDeflectionLimit!.Value);

                if (item != null && slsLoadCombinationResult.MaximumRelativeDeflection < item.RelativeDeflection)
                {
                    // The old entry is removed and item is cleared, so the add below inserts the
                    // new, smaller value in its place.
                    slsDeflectionSummaries.Remove(item);
                    item = null;
                }
                
                if (item == null)
                {
                    slsDeflectionSummaries.Add(new(slsLoadCombinationResult.MaximumRelativeDeflection, slsLoadCombinationResult.RelativeDeflectionLimit.Value));
                }
            }
        }

        var fireUtilizations = GetFireUtilization();
        if (fireUtilizations != null)
        {
            fireSummery = new Summeries.FireSummery(fireUtilizations.Value);
        }

        if (ulsSummery != null)
            resultSummeries.Add(ulsSummery);

        resultSummeries.AddRange(slsDeflectionSummaries);

        if (fireSummery != null)
            resultSummeries.Add(fireSummery);

        return resultSummeries;
    }
}
