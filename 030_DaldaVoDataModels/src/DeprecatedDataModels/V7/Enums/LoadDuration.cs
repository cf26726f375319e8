/*
 * Load duration classes for V7 data, running from Permanent (0) to Instantaneous (4), each with a
 * readable Description label.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum LoadDuration
{
    [Description("Permanent")]
    Permanent,
    [Description("Long terms")]
    LongTerms,
    [Description("Medium term")]
    MediumTerm,
    [Description("Short term")]
    ShortTerm,
    [Description("Instantaneous")]
    Instantaneous,
}
