/*
 * Load durations numbered 0 to 4 implicitly, each carrying a Description text, read through
 * reflection, that may differ slightly from its name.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums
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
