namespace BelveZa.Steel.Library.Enums;

/// <summary>
/// 구조 응답 검토 종류 식별
/// </summary>
public enum EquationType
{
    /// <summary>
    /// Zero marks no check chosen; the two fire checks mirror the cross-section and stability
    /// checks.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// 부재의 단면검토
    /// </summary>
    CrossSectionCheck = 1,
    /// <summary>
    /// 부재의 안정성 검토
    /// </summary>
    StabilityCheck = 2,
    /// <summary>
    /// 부재의 처짐검토
    /// </summary>
    DeflectionCheck = 3,
    /// <summary>
    /// 부재의 고유진동수 검토
    /// </summary>
    NaturalFrequencyCheck = 4,
    /// <summary>
    /// 부재의 단면검토를 화제조건을 고려하여 검토
    /// </summary>
    FireCrossSectionCheck = 5,
    /// <summary>
    /// 부재의 안정성 검토를 화제조건을 고려하여 검토
    /// </summary>
    FireStabilityCheck = 6
}
