/*
 * One restraint, given as a condition type and a spring stiffness value.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Supports;

internal class SupportCondition
{
    public SupportConditionType? Type { get; set; } = null;
    public double? SpringStiffness { get; set; } = null;
}
