/*
 * Load duration classes for V9 data, running from Permanent (0) to Instantaneous (4), each with a
 * readable Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum LoadDuration
{
    [Description("Permanent")]
    Permanent,
    [Description("Long term")]
    LongTerm,
    [Description("Medium term")]
    MediumTerm,
    [Description("Short term")]
    ShortTerm,
    [Description("Instantaneous")]
    Instantaneous,
}
