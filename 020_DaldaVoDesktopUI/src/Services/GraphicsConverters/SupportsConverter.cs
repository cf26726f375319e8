/*
 * Converts supports into graphics support inputs for one column axis. Each support's elongation
 * condition, plus that axis's deflection and rotation conditions, is mapped from
 * SupportConditionType to RestraintType. A support that is free in all three is dropped. An
 * unknown axis type or condition type throws.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Supports;

namespace DaldaVo.DesktopUI.Services.GraphicsConverters
{
    internal static class SupportsConverter
    {
        /// <summary>
        /// The output keeps the order of the input, minus any support dropped as fully free, and
        /// empty input gives an empty list.
        /// </summary>
        internal static List<SupportInput> ConvertToGraphicsSupports(IEnumerable<Support> supports,
            ColumnAxisType axisType)
        {
            List<SupportInput> output = new List<SupportInput>();

            foreach (var support in supports)
            {
                output.Add(ConvertToGraphicsSupport(support, axisType));
            }

            // This removes the nulls returned for fully free supports, and the null-forgiving
            // operator only satisfies the compiler's nullability check.
            List<SupportInput?> tempOutput = output.FindAll(item => item != null);

            return tempOutput!;
        }

        private static SupportInput? ConvertToGraphicsSupport(Support support,
            ColumnAxisType axisType)
        {
            return axisType switch
            {
                ColumnAxisType.StrongAxis => ConvertToGraphicsStrongAxisSupport(support),
                ColumnAxisType.WeakAxis => ConvertToGraphicsWeakAxisSupport(support),
                _ => throw new Exception("Failed to ConvertToGraphicsSupport: Unknown ColumnAxisType")
            };
        }

        private static SupportInput? ConvertToGraphicsStrongAxisSupport(Support support)
        {
            // Elongation reads the same ElongationSupport on both axes, while deflection and
            // rotation read the strong-axis conditions here.
            RestraintType elongationSupport = ConvertToRestraintType(support.ElongationSupport);
            RestraintType deflectionSupport = ConvertToRestraintType(support.StrongAxisDeflectionSupport);
            RestraintType rotationSupport = ConvertToRestraintType(support.StrongAxisRotationSupport);

            // A support whose three conditions are all free restrains nothing on this axis and has
            // no symbol, so null is returned and the caller drops it. A support with any Fixed or
            // Spring condition is kept.
            if (elongationSupport == RestraintType.Free &&
                deflectionSupport == RestraintType.Free &&
                rotationSupport == RestraintType.Free)
            {
                return null;
            }

            // The support's GetHashCode value goes in as the last argument, so two inputs from the
            // same support object get the same value.
            return new SupportInput(
                support.Location,
                elongationSupport,
                deflectionSupport,
                rotationSupport,
                support.GetHashCode()
            );
        }

        private static SupportInput? ConvertToGraphicsWeakAxisSupport(Support support)
        {
            RestraintType elongationSupport = ConvertToRestraintType(support.ElongationSupport);
            RestraintType deflectionSupport = ConvertToRestraintType(support.WeakAxisDeflectionSupport);
            RestraintType rotationSupport = ConvertToRestraintType(support.WeakAxisRotationSupport);

            // The same all-free rule as the strong-axis version applies, so a support restrained
            // only on the strong axis has no weak-axis symbol.
            if (elongationSupport == RestraintType.Free &&
                deflectionSupport == RestraintType.Free &&
                rotationSupport == RestraintType.Free)
            {
                return null;
            }

            return new SupportInput(
                support.Location,
                elongationSupport,
                deflectionSupport,
                rotationSupport,
                support.GetHashCode()
            );
        }

        /// <summary>
        /// Only the condition's Type is read here, and the parameter name is used for all three
        /// condition kinds.
        /// </summary>
        private static RestraintType ConvertToRestraintType(SupportCondition deflectionSupport)
        {
            // Free, Fixed and Spring map one to one, and any other value throws instead of
            // defaulting.
            return deflectionSupport.Type switch
            {
                SupportConditionType.Free => RestraintType.Free,
                SupportConditionType.Fixed => RestraintType.Fixed,
                SupportConditionType.Spring => RestraintType.Spring,
                _ => throw new Exception("Failed to ConvertToRestraintType: Unknown SupportCondition")
            };
        }
    }
}
