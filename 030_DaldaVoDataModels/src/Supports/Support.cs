/*
 * A support at one location value. It holds one condition for each of the three displacements and
 * three rotations, plus a free-text comment. A condition left null is stored as null in JSON.
 */
using DaldaVo.DataModels.Supports;

namespace DaldaVo.DataModels.Supports;

public class Support
{
    #region Properties

    public double? Location { get; set; }

    public SupportCondition? DisplacementX { get; set; }

    public SupportCondition? DisplacementY { get; set; }

    public SupportCondition? DisplacementZ { get; set; }

    public SupportCondition? RotationX { get; set; }

    public SupportCondition? RotationY { get; set; }

    public SupportCondition? RotationZ { get; set; }

    public string? Comment { get; set; }

    #endregion
}
