/*
 * Builds a short location label for a steel check. It gives the sectional-force position x,
 * formatted by the default unit service's x-axis converter, followed by the load combination name
 * when there is one.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

using static BelveZa.Steel.Library.Models.Section;

namespace BelveZa.Steel.DesktopUI.Library.Services;


public static class EquationDetailsHelpers
{
    public static string GetLocationString(ISteelCalculation model, LoadCombination LoadCombination) { 
        // Any exception while reading or formatting the position is swallowed. The label then
        // falls back to the combination name alone, or to an empty string when the name is null or
        // blank.
        try
        {
            if (model?.BeamSection?.SectionalForce != null)
            {
                if (!string.IsNullOrWhiteSpace(LoadCombination?.Name))
                    return $"x = {_unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}, {LoadCombination.Name}";
                else
                    return $"x = {_unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}";
            }
        }
        catch { }

        if (!string.IsNullOrWhiteSpace(LoadCombination?.Name))
            return $"{LoadCombination.Name}";
        else
            return "";
    }

    /// <summary>
    /// A single default unit service is shared by every call. It is set by the static initializer
    /// before the method first runs.
    /// </summary>
    private static readonly UnitService _unitService = UnitService.Default;
}
