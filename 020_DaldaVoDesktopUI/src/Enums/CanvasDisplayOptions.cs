namespace DaldaVo.DesktopUI.Enums;

/// <summary>
///     Defines the result types to be
///     displayed on the graphics display
/// </summary>
public enum CanvasDisplayOptions
{
    /// <summary>
    /// Unknown is first, so it is the default value 0.
    /// </summary>
    Unknown,
    Reactions,
    ShearForce,
    BendingMoment,
    Displacement,
    NormalForce
}
