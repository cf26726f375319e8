/*
 * Reads stirrup material labels, bar diameter and spacing for display. A null stirrup gives an
 * empty string or 0, so a section without stirrups still shows values, and a material labelled
 * Custom shows as ϕ.
 */
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.DesktopUI.Library.Extensions
{
    internal static class ShearReinforcementExtensions
    {
        internal static string GetStirrupsMaterialName(this ShearReinforcement shear)
        {
            if (shear is null) return string.Empty;
            return shear.Material.Name == "Custom" ? "ϕ" : shear.Material.Name;
        }

        internal static string GetStirrupsMaterialCanvasName(this ShearReinforcement shear)
        {
            if (shear is null) return string.Empty;
            return shear.Material.CanvasName == "Custom" ? "ϕ" : shear.Material.CanvasName;
        }

        /// <summary>
        /// Returns the rebar's NominelDiameter, not a value taken from the material.
        /// </summary>
        internal static double GetStirrupsSize(this ShearReinforcement shear)
        {
            if (shear is null) return 0;
            return shear.Rebar.NominelDiameter;
        }

        internal static double GetStirrupsSpacing(this ShearReinforcement shear)
        {
            if (shear is null) return 0;
            return shear.Spacing;
        }
    }
}
