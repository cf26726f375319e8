namespace DaldaVo.DesktopUI.Enums;

/// <summary>
///     This enum defines the column
///     axis type
/// </summary>
internal enum ColumnAxisType
{
    /// <summary>
    /// Unknown is first, so it is the default value 0.
    /// </summary>
    Unknown,
    StrongAxis,
    WeakAxis
}
