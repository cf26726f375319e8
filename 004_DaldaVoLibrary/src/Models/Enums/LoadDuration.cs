using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Load duration classes from Permanent (0) to Instantaneous (4), ordered from longest to shortest,
/// each with a readable label.
/// </summary>
public enum LoadDuration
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
    Instantaneous
}
