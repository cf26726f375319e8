namespace DaldaVo.DesktopUI.Enums;

/// <summary>
///     Defines the material
///     type for the beam section
/// </summary>
public enum BeamMaterialType
{
    /// <summary>
    /// Unknown is first, so it is the default value 0.
    /// </summary>
    Unknown,
    Custom,
    Steel,
    Timber,
    Concrete
}
