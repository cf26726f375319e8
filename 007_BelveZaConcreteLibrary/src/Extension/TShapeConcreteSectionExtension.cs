/*
 * Builds a stirrup label for a T-shaped section from only the first entry of its
 * shear-reinforcement list, in prefix-diameter/spacing form. A null or empty list gives an empty
 * string.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Linq;

namespace BelveZa.Concrete.Library.Extension
{
    public static class TShapeConcreteSectionExtension
    {
        public static string GetStirrupsDescription(this TShapeConcreteSection concreteBeam, IUnitConverter<Lenght> GeometryConverter)
        {
            string stirrupsDescription = "";
            if (concreteBeam.ShearReinforcements != null && concreteBeam.ShearReinforcements.Any())
            {
                var stirrups = concreteBeam.ShearReinforcements.FirstOrDefault();
                // FirstOrDefault can still return a null element stored in the list, so that case
                // also returns the empty label.
                if (stirrups == null) return stirrupsDescription;
                string rebarStandard = stirrups.Material.CanvasName;
                double rebarDiameterMM = stirrups.Rebar.NominelDiameter;
                double stirrupsDistanceMM = stirrups.Spacing;
                if (rebarStandard == "Custom")
                {
                    rebarStandard = "ϕ";
                }
                stirrupsDescription = rebarStandard + GeometryConverter.GetDisplayString(rebarDiameterMM) + "/" + GeometryConverter.GetDisplayString(stirrupsDistanceMM);
            }
            return stirrupsDescription;
        }
    }
}
