/*
 * Returns the minimum mandrel diameter for bending a bar. It uses the national table when the
 * material is NS3576, and otherwise, or if that table returns NaN, a simple rule based on bar
 * size.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.NationalAnnex.NONA.Section8_3_MandrelDiameters;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_3_MandrelDiameters
{
    static class Table8_1N
    {
        internal static double GetMinimumMandrelDiameter(double nominelDiameter, ReinforcementMaterial material)
        {
            if (material == null)
                return GetMinimumMandrelDiameter(nominelDiameter);
            else
                return GetMinimumMandrelDiameter(nominelDiameter, material.Standard, material.Class);
        }
        internal static double GetMinimumMandrelDiameter(double nominelDiameter, ReinforcementStandard standard, ReinforcingSteelClass steelClass)
        {
            // A NaN from the national table means it has no entry for that case, and the code
            // falls through to the general rule.
            if (standard == ReinforcementStandard.NS3576)
            {

                var ss = TableNA8_1N_c.GetMinimumMandrelDiameter(nominelDiameter, steelClass);
                if (!double.IsNaN(ss)) return ss;
            }

            return GetMinimumMandrelDiameter(nominelDiameter);
        }

        internal static double GetMinimumMandrelDiameter(double nominelDiameter)
        {
            double minimumDiameter;
            // The limit is 16 mm given in metres. For example, a 0.012 bar gives 0.048, and a
            // 0.020 bar gives 0.140.
            if (nominelDiameter <= 16.0 / 1000)
                minimumDiameter = 4 * nominelDiameter;
            else
                minimumDiameter = 7 * nominelDiameter;

            return minimumDiameter;
        }
    }
}
