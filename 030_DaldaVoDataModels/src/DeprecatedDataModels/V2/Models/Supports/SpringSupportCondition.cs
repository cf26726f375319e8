/*
 * Describes a spring support whose type is always Spring, set through the protected base
 * constructor; the stiffness is given once in the constructor and cannot change afterwards.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Supports;

[JsonConverter(typeof(SupportConditionConverter))]
internal class SpringSupportCondition : SupportCondition
{
    public SpringSupportCondition(double springStiffness)
        : base(SupportConditionType.Spring)
    {
        // No range check is made here, so any double, including negative or NaN, is stored.
        SpringStiffness = springStiffness;
    }

    /// <summary>
    /// The stiffness of the spring support
    /// </summary>
    public double SpringStiffness { get; }
}
