/*
 * Gives the display and canvas labels of a longitudinal bar's material. A material labelled Custom
 * shows as ϕ, and a null bar gives an empty string.
 */
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.DesktopUI.Library.Extensions
{
    internal static class LongitudinalReinforcementExtensions
    {
        internal static string GetLongitudinalMaterialName(this LongitudinalReinforcement longitudinal)
        {
            if (longitudinal is null) return "";
            return longitudinal.Material.Name == "Custom" ? "ϕ" : longitudinal.Material.Name;
        }

        /// <summary>
        /// Tests CanvasName, not Name, against Custom.
        /// </summary>
        internal static string GetLongitudinalMaterialCanvasName(this LongitudinalReinforcement longitudinal)
        {
            if (longitudinal is null) return "";
            return longitudinal.Material.CanvasName == "Custom" ? "ϕ" : longitudinal.Material.CanvasName;
        }
    }
}
