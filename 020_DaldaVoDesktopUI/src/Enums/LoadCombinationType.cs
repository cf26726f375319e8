namespace DaldaVo.DesktopUI.Enums;

/// <summary>
///     This enum defines the type of
///     load combination that can be used
/// </summary>
internal enum LoadCombinationType
{
    /// <summary>
    /// UltimateLimitState is 0, so an unset value reads as ULS.
    /// </summary>
    UltimateLimitState,
    ServiceabilityLimitState,
    ALS,
    Fire,
}
