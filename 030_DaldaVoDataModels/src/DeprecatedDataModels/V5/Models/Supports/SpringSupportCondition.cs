/*
 * A support condition of type Spring that also carries a stiffness value, set once in the
 * constructor and read-only afterwards.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Supports
{
    [JsonConverter(typeof(SupportConditionConverter))]
    internal class SpringSupportCondition : SupportCondition
    {
        public SpringSupportCondition(double springStiffness) : base(SupportConditionType.Spring)
        {
            // Only finite positive stiffness is accepted, so 0, negatives, NaN and double.MaxValue
            // throw ArgumentException.
            if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue) throw new ArgumentException($"'{springStiffness}' is not a valid input", nameof(springStiffness));
            SpringStiffness = springStiffness;
        }

        public double SpringStiffness { get; }
    }
}
