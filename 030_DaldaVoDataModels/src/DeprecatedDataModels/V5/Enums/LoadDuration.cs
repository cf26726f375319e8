/*
 * Load durations numbered 0 to 4 by position, each with a Description text that reflection-based
 * readers use in place of the member name.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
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
