/*
 * A support condition of type Spring that also carries a stiffness. Both values are fixed at
 * construction and serialised through SupportConditionConverter.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Supports;

[JsonConverter(typeof(SupportConditionConverter))]
internal class SpringSupportCondition : SupportCondition
{
    public SpringSupportCondition(double springStiffness)
        : base(SupportConditionType.Spring)
    {
        // The stiffness must be a finite number above zero. NaN, 0, negatives and infinity throw
        // ArgumentException.
        if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue)
            throw new ArgumentException($"'{springStiffness}' is not a valid input", nameof(springStiffness));

        SpringStiffness = springStiffness;
    }

    public double SpringStiffness { get; }
}
