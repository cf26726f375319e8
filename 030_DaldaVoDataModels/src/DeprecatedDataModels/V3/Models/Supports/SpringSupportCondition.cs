/*
 * Adds an immutable spring stiffness to a support condition whose Type is Spring, and serializes
 * through the same converter as its base.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;

[JsonConverter(typeof(SupportConditionConverter))]
internal class SpringSupportCondition : SupportCondition
{
    public SpringSupportCondition(double springStiffness)
        : base(SupportConditionType.Spring)
    {
        // The stiffness is stored as given, with no range check, and cannot be changed afterwards.
        SpringStiffness = springStiffness;
    }

    public double SpringStiffness { get; }
}
