/*
 * Load durations numbered 0 to 4 implicitly, each tagged with a Description text read through
 * reflection rather than with its member name.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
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
