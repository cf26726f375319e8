/*
 * Base for generators that turn a list of load groups into load combinations for the ULS, SLS and
 * ALS families declared as abstract methods. The static factories pick the concrete subclass and
 * pass it the settings it needs. Subclasses build their combinations with the shared helpers here:
 * they filter groups by load case type, pick one variable group per type, apply a factor to each
 * group, and keep descriptions unique. When the load duration effect is included, the splitting
 * helpers call the subclass's GetLoadDuration to break each combination into one variant per
 * duration.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Extensions;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Sweden;

namespace MeltaZo.Library.Services;

public abstract class LoadCombinationGenerator
{
    public abstract List<LoadCombination> GenerateULS610aLoadCombinations();
    public abstract List<LoadCombination> GenerateULS610bLoadCombinations();

    public abstract List<LoadCombination> GenerateSLSCharacteristicLoadCombinations();
    public abstract List<LoadCombination> GenerateSLSFrequentLoadCombinations();
    public abstract List<LoadCombination> GenerateSLSQuasiPermanentLoadCombinations();

    public abstract List<LoadCombination> GenerateALSLoadCombinations();
    public abstract List<LoadCombination> GenerateALSFireLoadCombinations();
    public abstract List<LoadCombination> GenerateALSSeismicLoadCombinations();

    /// <summary>
    /// Returns the duration class of a group. The leading load case type is passed as well, so a
    /// group's duration may depend on which type leads, and it may be null.
    /// </summary>
    protected abstract LoadDuration GetLoadDuration(LoadGroup loadGroup, LoadCaseType? LeadingLoadCaseType);

    /// <summary>
    /// Each factory returns a different subclass. The consequences or safety class and the snow or
    /// site option are given only to the subclass that uses them.
    /// </summary>
    public static LoadCombinationGenerator CreateDKNA(ConsequencesClass consequencesClass, List<LoadGroup> loadGroups,
        bool includeLoadDurationEffect, bool includeFavorableDeadLoad)
    {
        return new LoadCombinationGenerator_DKNA(consequencesClass, loadGroups, includeLoadDurationEffect,
            includeFavorableDeadLoad);
    }

    public static LoadCombinationGenerator CreateSSNA(SafetyClassType safetyClass,
        CharacteristicSnowLoadOption characteristicSnowLoadOption, List<LoadGroup> loadGroups,
        bool includeLoadDurationEffect, bool includeFavorableDeadLoad)
    {
        return new LoadCombinationGenerator_SSNA(safetyClass, characteristicSnowLoadOption, loadGroups,
            includeLoadDurationEffect, includeFavorableDeadLoad);
    }

    public static LoadCombinationGenerator CreateEN(ConsequencesClass consequencesClass, SiteLocation siteLocation,
        List<LoadGroup> loadGroups, bool includeLoadDurationEffect, bool includeFavorableDeadLoad)
    {
        return new LoadCombinationGenerator_EN(consequencesClass, siteLocation, loadGroups, includeLoadDurationEffect,
            includeFavorableDeadLoad);
    }

    /// <summary>
    /// The list is kept by reference, and every filter below queries it again on each call.
    /// </summary>
    public LoadCombinationGenerator(List<LoadGroup> loadGroups, bool includeLoadDurationEffect,
        bool includeFavorableDeadLoad)
    {
        LoadGroups = loadGroups;
        IncludeLoadDurationEffect = includeLoadDurationEffect;
        IncludeFavorableDeadLoad = includeFavorableDeadLoad;
    }

    protected List<LoadGroup> LoadGroups { get; }
    protected bool IncludeLoadDurationEffect { get; }
    protected bool IncludeFavorableDeadLoad { get; }

    /// <summary>
    /// Subset i of the mask range takes element j when bit j of i is set. For three items there are
    /// 8 masks, and mask 5 (binary 101) selects items 0 and 2, so the result grows as 2 to the
    /// power of the count.
    /// </summary>
    private IEnumerable<IEnumerable<T>> GetPowerSet<T>(List<T> list)
    {
        return from m in Enumerable.Range(0, 1 << list.Count)
            select from i in Enumerable.Range(0, list.Count)
                where (m & (1 << i)) != 0
                select list[i];
    }

    protected IEnumerable<LoadGroup> GetLoadGroupsByTypes(params LoadCaseType[] loadCaseTypes)
    {
        return LoadGroups.Where(item => loadCaseTypes.Contains(item.LoadCaseType));
    }

    protected IEnumerable<LoadGroup> GetDeadLoadGroups()
    {
        return GetLoadGroupsByTypes(LoadCaseType.DeadLoadPermanent, LoadCaseType.DeadLoadVariable);
    }

    /// <summary>
    /// Variable means every load case type except dead, unknown, accidental and seismic.
    /// </summary>
    protected IEnumerable<LoadGroup> GetVariableLoadGroups()
    {
        var nonVariableLoadCaseTypes = new[]
        {
            LoadCaseType.DeadLoadPermanent,
            LoadCaseType.DeadLoadVariable,
            LoadCaseType.Unknown,
            LoadCaseType.AccidentalLoad,
            LoadCaseType.SeismicLoad
        };
        return LoadGroups.Where(item => !nonVariableLoadCaseTypes.Contains(item.LoadCaseType));
    }

    protected IEnumerable<LoadGroup> GetAccidentalLoadGroups()
    {
        var nonVariableLoadCaseTypes = new[]
        {
            LoadCaseType.AccidentalLoad
        };
        return LoadGroups.Where(item => nonVariableLoadCaseTypes.Contains(item.LoadCaseType));
    }

    protected IEnumerable<LoadGroup> GetSeismicLoadGroups()
    {
        return GetLoadGroupsByTypes(LoadCaseType.SeismicLoad);
    }

    /// <summary>
    /// Keeps only the subsets that hold exactly one group of each distinct variable type. Groups A1
    /// and A2 of one type with B1 of another give {A1,B1} and {A2,B1}. With no variable groups the
    /// result is empty rather than one empty set.
    /// </summary>
    protected List<IEnumerable<LoadGroup>> GetCombinationsOfVariableLoadGroups()
    {
        var variableGroups = GetVariableLoadGroups();
        var loadCaseTypes = variableGroups.Select(item => item.LoadCaseType).Distinct();
        return GetPowerSet(variableGroups.ToList())
            .Where(set => loadCaseTypes.Any() && set.Count() == loadCaseTypes.Count() &&
                          loadCaseTypes.All(type => set.Count(group => group.LoadCaseType == type) == 1)).ToList();
    }

    protected List<LoadCombination> CreateLoadCombinationWhereLoadDurationIsIncluded(
        List<LoadCombination> loadCombinations)
    {
        var result = new List<LoadCombination>();
        foreach (var loadCombination in loadCombinations)
        {
            result.AddRange(CreateLoadCombinationWhereLoadDurationIsIncluded(loadCombination));
        }

        return result;
    }

    /// <summary>
    /// Produces one combination per distinct duration among its groups, each holding only the
    /// factors whose duration is at most that one. With durations d1 &lt; d2 and no leading
    /// duration this gives two copies, one with only the d1 groups and one with all. Durations
    /// shorter than a set leading duration are dropped, so every copy includes the leading group's
    /// duration.
    /// </summary>
    protected List<LoadCombination> CreateLoadCombinationWhereLoadDurationIsIncluded(LoadCombination loadCombination)
    {
        var result = new List<LoadCombination>();
        var loadDurations = loadCombination.LoadGroupFactors.Select(item =>
            GetLoadDuration(item.LoadGroup, loadCombination.LeadingLoadGroupType)).Distinct().ToList();
        if (loadCombination.LeadingLoadGroupDuration.HasValue)
        {
            loadDurations =
                loadDurations
                    .Where(item => item >= loadCombination.LeadingLoadGroupDuration.Value)
                    .ToList();
        }

        foreach (var item in loadDurations)
        {
            var loadGroupFactors = loadCombination.LoadGroupFactors
                .Where(x => GetLoadDuration(x.LoadGroup, loadCombination.LeadingLoadGroupType) <= item).ToList();

            // The duration's short text is appended to the description so the copies can be told
            // apart.
            var newLoadCombination = new LoadCombination(
                $"{loadCombination.Description} ({item.ShortDescriptionString()})", loadCombination.Type,
                loadGroupFactors, loadCombination.LeadingLoadGroupType, loadCombination.LeadingLoadGroupDuration,
                loadCombination.RecommendedLoadDurationGenerator);
            result.Add(newLoadCombination);
        }

        return result;
    }

    /// <summary>
    /// Gives the same factor to each group, in input order.
    /// </summary>
    protected List<LoadGroupFactor> GetLoadGroupFactors(IEnumerable<LoadGroup> loadGroups, double factor)
    {
        var result = new List<LoadGroupFactor>();
        foreach (var loadGroup in loadGroups)
        {
            result.Add(new LoadGroupFactor(loadGroup, factor));
        }

        return result;
    }

    /// <summary>
    /// A description already in use gets the smallest free suffix "(n)" from 1 upward, with no
    /// space. If "ULS" and "ULS(1)" exist, the result is "ULS(2)". A null or unused description
    /// comes back unchanged.
    /// </summary>
    protected string GetUniqueLoadCombinationDescription(string description, IEnumerable<LoadCombination> loadCombinations)
    {
        var copyId = 1;
        if (description != null && loadCombinations.Any(item => item.Description == description))
        {
            while (loadCombinations.Any(item => item.Description == description + $"({copyId})"))
            {
                copyId++;
            }
            
            description += $"({copyId})";
        }

        return description;
    }
}
