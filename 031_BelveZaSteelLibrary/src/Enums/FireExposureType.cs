namespace BelveZa.Steel.Library.Enums;

/// <summary>
/// 화재 노출 유형을 정의합니다.
/// </summary>
public enum FireExposureType
{
    /// <summary>
    /// 3면 또는 4면 노출 (Exposed on three or four sides)
    /// </summary>
    ThreeOrFourSided = 0,

    /// <summary>
    /// 상부 플랜지 및 하부 플랜지 노출 (Top flange and bottom flange exposed)
    /// </summary>
    TopAndBottom = 1,

    /// <summary>
    /// 상부 플랜지만 노출 (Top flange only exposed)
    /// </summary>
    Top = 2,

    /// <summary>
    /// 하부 플랜지만 노출 (Bottom flange only exposed)
    /// </summary>
    Bottom = 3,

    /// <summary>
    /// 기타 노출 조건 (Other exposure conditions)
    /// </summary>
    Other = 4
}
