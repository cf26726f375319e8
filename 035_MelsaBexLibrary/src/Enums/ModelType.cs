namespace MelsaBex.Library.Enums;

/// <summary>
///     Specifies whether the FEModel is in 1D, 2D, or 3D.
/// </summary>
public enum ModelType
{
    /// <summary>
    /// Sets how many dimensions the FEModel spans.
    /// </summary>
    OneDimensional,
    TwoDimensional,
    ThreeDimensional
}
