/*
 * Builds a compact label for a layer of longitudinal bars: the bar count, a shared material prefix
 * and a shared diameter. Either part falls back to "Varying" when the bars differ.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Extension
{
    public static class RectangularConcreteSectionExtension
    {
        public static string GetRebarLayerDescription(this List<LongitudinalReinforcement> longitudinalReinforcements, IUnitConverter<Lenght> GeometryConverter)
        {
            // Both parts also stay "Varying" for an empty list, because Any() guards each check.
            // For example, an empty list yields "0VaryingVarying".
            string barStandard = "Varying";
            string barDiameter = "Varying";
            if (longitudinalReinforcements.Any() && longitudinalReinforcements.All(item => item.Material.Name == longitudinalReinforcements[0].Material.Name))
            {
                barStandard = longitudinalReinforcements.First().Material.CanvasName;
            }
            if (barStandard == "Custom")
            {
                barStandard = "ϕ";
            }
            // Diameters are compared with exact double equality on the actual diameter, not the
            // nominal one.
            if (longitudinalReinforcements.Any() && longitudinalReinforcements.All(item => item.Rebar.GetActualDiameter() == longitudinalReinforcements[0].Rebar.GetActualDiameter()))
            {
                barDiameter = GeometryConverter.GetDisplayString(longitudinalReinforcements.First().Rebar.GetActualDiameter());
            }
            // For example, three "Custom" bars whose diameter the converter shows as 12 give
            // "3ϕ12".
            string rebarDescription = $"{longitudinalReinforcements.Count}{barStandard}{barDiameter}";
            return rebarDescription;
        }
    }
}
