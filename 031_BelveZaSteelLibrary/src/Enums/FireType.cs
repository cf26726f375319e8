namespace BelveZa.Steel.Library.Enums;

/// <summary>
/// 화재 종류를 정의합니다.
/// </summary>
public enum FireType
{
    /// <summary>
    /// ISO 834 표준 온도 곡선 (ISO 834 standard temperature-time curve)
    /// </summary>
    StandardTemperatureCurve = 0,

    /// <summary>
    /// The only curve besides the ISO 834 standard temperature curve.
    /// </summary>
    ExternalFireCurve = 1
}
