namespace DaldaVo.DesktopUI.Enums;

/// <summary>
///     This enum defines the column
///     design tab options
/// </summary>
public enum ColumnDesignTabOptions
{
    /// <summary>
    /// Values run 0 to 3 in this order. SectionTab is the default.
    /// </summary>
    SectionTab,
    ULSTab,
    SLSTab,
    ALSTab
}
