/*
 * Site location groups for V8 data, split into CEN member states at or below 1000 m, those above
 * 1000 m, and a Nordic group, each with a Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum SiteLocation
{
    [Description("CEN Member State H ≤ 1000m")]
    CENMemberStateBelow1000m,
    
    [Description("CEN Member State H > 1000m")]
    CENMemberStateAbove1000m,
    
    [Description("Finland, Iceland, Norway, Sweden")]
    FinlandIcelandNorwaySweden
}
