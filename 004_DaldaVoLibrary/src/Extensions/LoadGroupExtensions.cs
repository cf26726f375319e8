/*
 * Resolves psi0, psi1, psi2 and load duration for a load group: variable-load groups return the
 * custom values stored on the group, and every other group type gets the recommended value the
 * adapter derives from the design settings.
 */
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.Settings;

namespace DaldaVo.Library.Extensions;

public static class LoadGroupExtensions
{
    public static double GetPsi0(this LoadGroup loadGroup, DesignSettings designSettings)
    {
        if (loadGroup.Type == LoadGroupType.VariableLoad)
            return loadGroup.CustomPsi0;

        return PolyLoadCombinationAdopter.GetRecommendedPsi0(loadGroup, designSettings);
    }

    public static double GetPsi1(this LoadGroup loadGroup, DesignSettings designSettings)
    {
        if (loadGroup.Type == LoadGroupType.VariableLoad)
            return loadGroup.CustomPsi1;

        return PolyLoadCombinationAdopter.GetRecommendedPsi1(loadGroup, designSettings);
    }

    public static double GetPsi2(this LoadGroup loadGroup, DesignSettings designSettings)
    {
        if (loadGroup.Type == LoadGroupType.VariableLoad)
            return loadGroup.CustomPsi2;

        return PolyLoadCombinationAdopter.GetRecommendedPsi2(loadGroup, designSettings);
    }

    /// <summary>
    /// For non-variable groups only the group type is passed on, so the duration depends on type
    /// and settings alone; the variable-load path ignores designSettings.
    /// </summary>
    public static LoadDuration GetLoadDuration(this LoadGroup loadGroup, DesignSettings designSettings)
    {
        if (loadGroup.Type == LoadGroupType.VariableLoad)
            return loadGroup.CustomLoadDuration;

        return PolyLoadCombinationAdopter.GetRecommendedLoadDuration(designSettings, loadGroup.Type);
    }
}
