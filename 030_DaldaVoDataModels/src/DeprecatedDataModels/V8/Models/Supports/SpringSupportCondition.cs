using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Supports;

/// <summary>
/// Class used to describe a spring support condition
/// </summary>
/// <remarks>
/// Extends SupportCondition
/// </remarks>
[JsonConverter(typeof(SupportConditionConverter))]
internal class SpringSupportCondition : SupportCondition
{
    /// <summary>
    /// Constructor which creates and sets values for the SpringSupportCondition instance
    /// </summary>
    /// <param name="springStiffness">
    /// The spring stiffness of the spring support with units kN/m
    /// </param>
    public SpringSupportCondition(double springStiffness) : base(SupportConditionType.Spring)
    {
        // Stiffness must be finite and above zero: NaN, zero, negative values, double.MaxValue and
        // positive infinity are all rejected.
        if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue) throw new ArgumentException($"'{springStiffness}' is not a valid input", nameof(springStiffness));

        this.SpringStiffness = springStiffness;
    }

    /// <summary>
    /// The spring stiffness with the unit kN/m
    /// </summary>
    public double SpringStiffness { get; }
}
