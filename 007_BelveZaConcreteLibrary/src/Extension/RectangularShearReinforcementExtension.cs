/*
 * Formats shear-reinforcement data for display from a sequence of rectangular stirrup sets: a
 * title for the yield-strength row, the yield strength itself and a multi-line stirrup label. Each
 * method treats a null or empty sequence as having no stirrups. The title then reads "No stirrups"
 * and the other two return an empty string, so callers can pair the title and value rows without
 * their own null checks.
 */
using System.Collections.Generic;
using BelveZa.Concrete.Library.Models.Reinforcement;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Linq;

namespace BelveZa.Concrete.Library.Extension
{
    public static class RectangularShearReinforcementExtension
    {
        public static string GetFykTitle(this IEnumerable<RectangularShearReinforcement> rectangularShearReinforcements)
        {
            if (rectangularShearReinforcements != null && rectangularShearReinforcements.Any())
                return "f_{yk}";
            else
                return "No stirrups";
        }

        public static string GetFyk(this IEnumerable<RectangularShearReinforcement> rectangularShearReinforcements, IUnitConverter<Stress> stressConverter)
        {
            if (rectangularShearReinforcements != null && rectangularShearReinforcements.Any())
            {
                // Distinct works on the raw fyk values, so materials with equal strength collapse
                // into one entry and a single value is shown. Any difference in value yields
                // "Varying".
                List<double> fyk = rectangularShearReinforcements.Select(item => item.Material.fyk).Distinct().ToList();
                if (fyk.Count == 1)
                {
                    return stressConverter.GetDisplayString(fyk.First()) ;
                }
                else
                {
                    return "Varying";
                }
            }
            else
                return "";
        }

        public static string GetStirrupsDescription(this IEnumerable<RectangularShearReinforcement> rectangularShearReinforcements, IUnitConverter<Lenght> GeometryConverter)
        {
            string stirrupsDescription = "";
            if (rectangularShearReinforcements != null && rectangularShearReinforcements.Any())
            {
                int i = 0;
                foreach (var shearReinforcement in rectangularShearReinforcements)
                {
                    // The counter puts a space and a line break before every entry except the
                    // first, so two sets render as two lines with no trailing separator.
                    if (i>0)
                        stirrupsDescription += " \n";
                    string rebarStandard = shearReinforcement.Material.CanvasName;
                    double rebarDiameterMM = shearReinforcement.Rebar.NominelDiameter;
                    double stirrupsDistanceMM = shearReinforcement.Spacing;
                    // A "Custom" material is shown with the generic ϕ symbol. Each entry is the
                    // prefix, the diameter, a slash and the spacing.
                    if (rebarStandard == "Custom")
                    {
                        rebarStandard = "ϕ";
                    }
                    stirrupsDescription += rebarStandard + GeometryConverter.GetDisplayString(rebarDiameterMM) + "/" + GeometryConverter.GetDisplayString(stirrupsDistanceMM);
                    i++;
                }
            }
            return stirrupsDescription;
        }
    }
}
