using System.Linq;
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Settings;

namespace DaldaVo.Library.Extensions;

public static class LoadCombinationExtensions
{
    /// <summary>
    /// An explicit duration on the combination always wins. Otherwise the duration comes from the
    /// load groups that take part, meaning they have a non-zero factor. Loaded cases are preferred;
    /// if none are loaded, all cases with a non-zero factor are used. If no case qualifies, no
    /// entry is passed and the generator counts the empty set as permanent. Only variable loads
    /// contribute their custom duration;
    /// other group types pass null.
    /// </summary>
    public static LoadDuration GetLoadDuration(this LoadCombination loadCombination, DesignSettings designSettings)
    {
        if (loadCombination.LoadDuration != null)
            return loadCombination.LoadDuration.Value;

        var items = new[]
            {
                loadCombination.LoadCasesAndFactors
                    .Where(lc => lc.Factor != 0.0 && lc.LoadCase.IsLoaded())
                    .Select(lc => (lc.LoadCase.LoadGroup.Type,
                        lc.LoadCase.LoadGroup.Type != LoadGroupType.VariableLoad
                            ? (LoadDuration?)null
                            : lc.LoadCase.LoadGroup.CustomLoadDuration))
                    .ToArray(),
                loadCombination.LoadCasesAndFactors
                    .Where(lc => lc.Factor != 0.0)
                    .Select(lc => (lc.LoadCase.LoadGroup.Type,
                        lc.LoadCase.LoadGroup.Type != LoadGroupType.VariableLoad
                            ? (LoadDuration?)null
                            : lc.LoadCase.LoadGroup.CustomLoadDuration))
                    .ToArray()
            }.FirstOrDefault(t => t.Any())
            ?? [];


        return PolyLoadCombinationAdopter.GetRecommendedLoadDuration(designSettings, items);
    }
}
