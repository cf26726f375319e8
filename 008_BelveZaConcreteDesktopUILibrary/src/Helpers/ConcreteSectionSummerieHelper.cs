/*
 * Builds the material summary view model for a concrete section. The public method tests the
 * section's runtime type to find its stirrup material and whether it has stirrups. The private
 * overload then formats the concrete, longitudinal and stirrup properties into display strings.
 * Only the first longitudinal reinforcement supplies a material, and for rectangular and T
 * sections only the first stirrup entry does.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Library.Extensions;
using System.Linq;
using BelveZa.Concrete.DesktopUI.Library.Models;

namespace BelveZa.Concrete.DesktopUI.Library.Helpers
{
    public static class ConcreteSectionSummerieHelper
    {
        /// <summary>
        /// The section must be non-null, since its LongitudinalReinforcements is read before the
        /// type test. Rectangular and T sections keep a list of stirrups and count as having
        /// stirrups when the list has any entry. A circular section holds at most one and counts
        /// when it is not null. Any other section type throws ArgumentException.
        /// </summary>
        public static ConcreteSectionSummerieViewModel GetConcreteSectionViewModel(IConcreteSection section)
        {
            var longMat = section.LongitudinalReinforcements.FirstOrDefault()?.Material;
            var mat = section.Material;

            if (section is RectangularConcreteSection rectangularSection)
                return GetConcreteSectionViewModel(longMat,
                    rectangularSection.ShearReinforcements.FirstOrDefault()?.Material,
                    mat,
                    rectangularSection.ShearReinforcements.Any());

            else if (section is CircularConcreteSection circularSection)
                return GetConcreteSectionViewModel(longMat,
                    circularSection.ShearReinforcement?.Material,
                    mat,
                    circularSection.ShearReinforcement is not null);

            else if (section is TShapeConcreteSection tSection)
                return GetConcreteSectionViewModel(longMat,
                    tSection.ShearReinforcements.FirstOrDefault()?.Material,
                    mat,
                    tSection.ShearReinforcements.Any());

            else throw new System.ArgumentException($"Unknown input type:{section.GetType()}");
        }

        /// <summary>
        /// A null material leaves all four of its fields null rather than failing, so a section
        /// with no longitudinal bars or no stirrups still yields a summary. Stresses go through
        /// StressConverter's display formatting; CementClass, Type and Class use DescriptionString,
        /// while Aggregate uses ToString.
        /// </summary>
        private static ConcreteSectionSummerieViewModel GetConcreteSectionViewModel(
            ReinforcementMaterial? longMat,
            ReinforcementMaterial? stirMat,
            ConcreteMaterial material, bool useStirrups)
        {
            return new ConcreteSectionSummerieViewModel(
                                fckTitle: material.Name,
                                fck: StressConverter.GetDisplayString(material.fck),
                                cementClass: material.CementClass.DescriptionString(),
                                concreteAggregate: material.Aggregate.ToString(),
                                longitudinalFyk: longMat is not null ? StressConverter.GetDisplayString(longMat.fyk) : null,
                                longitudinalEs: longMat is not null ? StressConverter.GetDisplayString(longMat.Es) : null,
                                longitudinalType: longMat is not null ? longMat.Type.DescriptionString() : null,
                                longitudinalClass: longMat is not null ? longMat.Class.DescriptionString() : null,
                                useStirrups: useStirrups,
                                stirrupsFyk: stirMat is not null ? StressConverter.GetDisplayString(stirMat.fyk) : null,
                                stirrupsEs: stirMat is not null ? StressConverter.GetDisplayString(stirMat.Es) : null,
                                stirrupsType: stirMat is not null ? stirMat.Type.DescriptionString() : null,
                                stirrupsClass: stirMat is not null ? stirMat.Class.DescriptionString() : null);
        }
    }
}
