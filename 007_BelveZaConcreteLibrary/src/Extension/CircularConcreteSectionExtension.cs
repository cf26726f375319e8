/*
 * Builds a stirrup label for a circular section from its single shear reinforcement. The label is
 * the material's canvas name, then the nominal bar diameter and the spacing, both formatted by the
 * given length converter and joined by a slash.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.Extension
{
    public static class CircularConcreteSectionExtension
    {
        public static string GetStirrupsDescription(this CircularConcreteSection concreteBeam, IUnitConverter<Lenght> GeometryConverter)
        {
            string rebarStandard = concreteBeam.ShearReinforcement.Material.CanvasName;
            double rebarDiameterMM = concreteBeam.ShearReinforcement.Rebar.NominelDiameter;
            double stirrupsDistanceMM = concreteBeam.ShearReinforcement.Spacing;
            // A material named "Custom" has no standard prefix, so the generic diameter symbol ϕ
            // is shown instead.
            if (rebarStandard == "Custom")
            {
                rebarStandard = "ϕ";
            }
            string stirrupsDescription = rebarStandard + GeometryConverter.GetDisplayString(rebarDiameterMM) + "/" + GeometryConverter.GetDisplayString(stirrupsDistanceMM);
            return stirrupsDescription;
        }
    }
}
