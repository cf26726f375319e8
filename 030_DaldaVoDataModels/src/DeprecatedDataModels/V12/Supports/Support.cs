/*
 * A support at one location, with its own condition for each of the three displacements and three
 * rotations, plus a free comment.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Supports;

internal class Support
{
    public double? Location { get; set; } = null;
    public SupportCondition? DisplacementX { get; set; } = null;
    public SupportCondition? DisplacementY { get; set; } = null;
    public SupportCondition? DisplacementZ { get; set; } = null;
    public SupportCondition? RotationX { get; set; } = null;
    public SupportCondition? RotationY { get; set; } = null;
    public SupportCondition? RotationZ { get; set; } = null;
    public string? Comment { get; set; }
}
