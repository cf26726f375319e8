/*
 * A steel grade's name, Young's modulus and yield stress, all nullable.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Steel;

internal class SteelMaterial
{
    public string? Name { get; set; } = null;
    public double? YoungsModulus { get; set; } = null;
    public double? YieldStress { get; set; } = null;
}
