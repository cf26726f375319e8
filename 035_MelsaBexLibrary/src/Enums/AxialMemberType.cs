namespace MelsaBex.Library.Enums;

/// <summary>
///     Defines the behavior of an axial element: either in tension only or compression only.
/// </summary>
public enum AxialMemberType
{
    /// <summary>
    /// Each element carries exactly one of these two behaviours.
    /// </summary>
    TensionOnly,
    CompressionOnly
}
