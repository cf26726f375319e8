/*
 * Represents a spring support whose stiffness is fixed at construction; it reports Type Spring
 * through the base class.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V7.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Supports;

/// <summary>
///     Describes a spring support (c) with spring stiffness 'SpringStiffness'.
/// </summary>
[JsonConverter(typeof(SupportConditionConverter))]
internal class SpringSupportCondition : SupportCondition
{
    public SpringSupportCondition(double springStiffness) : base(SupportConditionType.Spring)
    {
        // Stiffness must be finite and strictly positive; NaN, 0, negatives, double.MaxValue and
        // positive infinity throw.
        if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue)
            throw new ArgumentException($"'{springStiffness}' is not a valid input", nameof(springStiffness));
        SpringStiffness = springStiffness;
    }

    /// <summary>
    /// Get-only, so the stiffness cannot change after construction.
    /// </summary>
    public double SpringStiffness { get; }
}
