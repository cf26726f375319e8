using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Site location groups, split by altitude H around 1000 m or by Nordic country; Description gives
/// the full text.
/// </summary>
public enum SiteLocation
{
    [Description("CEN Member State H ≤ 1000m")]
    CENMemberStateBelow1000m,
    [Description("CEN Member State H > 1000m")]
    CENMemberStateAbove1000m,
    [Description("Finland, Iceland, Norway, Sweden")]
    FinlandIcelandNorwaySweden
}
