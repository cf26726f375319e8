namespace BelveZa.Steel.Library.Enums;

/// <summary>
/// 단면 분류를 정의합니다.
/// </summary>
public enum CrossSectionClassification
{
    /// <summary>
    /// 알 수 없음 (Unknown)
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// 1등급 단면 (Class 1 - Plastic)
    /// </summary>
    Class1 = 1,

    /// <summary>
    /// 2등급 단면 (Class 2 - Compact)
    /// </summary>
    Class2 = 2,

    /// <summary>
    /// 3등급 단면 (Class 3 - Semi-Compact)
    /// </summary>
    Class3 = 3,

    /// <summary>
    /// 4등급 단면 (Class 4 - Slender)
    /// </summary>
    Class4 = 4
}
