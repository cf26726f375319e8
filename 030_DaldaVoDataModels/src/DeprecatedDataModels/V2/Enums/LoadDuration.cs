/*
 * Load durations numbered 0 to 4 implicitly, each carrying a Description text that can be read
 * through reflection and that may differ from its member name.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Enums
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
