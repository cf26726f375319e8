namespace DaldaVo.DesktopUI.Enums;

/// <summary>
///     This enum defines the type of
///     analysis result
/// </summary>
public enum ResultType
{
    /// <summary>
    /// Numbering starts at 1, so default(ResultType) matches no member.
    /// </summary>
    FirstOrderResult = 1,
    SecondOrderResult = 2
}
