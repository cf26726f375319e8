/*
 * Load durations numbered 0 to 4 by position, each with a Description text readable through
 * reflection that may not match its member name exactly.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
{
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
}
