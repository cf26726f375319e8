/*
 * A support condition of type Spring that also carries a stiffness, fixed at construction. The
 * stiffness must be positive and below double.MaxValue; NaN, zero, negatives and infinity throw
 * ArgumentException.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V4.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Supports
{
    /// <summary>
    /// Names the same JSON converter as the base class.
    /// </summary>
    [JsonConverter(typeof(SupportConditionConverter))]
    internal class SpringSupportCondition : SupportCondition
    {
        public SpringSupportCondition(double springStiffness) : base(SupportConditionType.Spring)
        {
            if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue)
                throw new ArgumentException($"'{springStiffness}' is not a valid input", nameof(springStiffness));

            SpringStiffness = springStiffness;
        }

        public double SpringStiffness { get; }

    }
}
