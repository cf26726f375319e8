using System.ComponentModel;

namespace DaldaVo.Library.V5.Enums;

/// <summary> Different types of load duration </summary>
public enum LoadDuration : int
{
    /// <summary> Permanent </summary>
    [Description("Permanent")]
    Permanent = 0,

    /// <summary> Long terms </summary>
    [Description("Long terms")]
    LongTerms = 1,

    /// <summary> Medium term </summary>
    [Description("Medium term")]
    MediumTerm = 2,

    /// <summary> Short term </summary>
    [Description("Short term")]
    ShortTerm = 3,

    /// <summary> Instantaneous </summary>
    [Description("Instantaneous")]
    Instantaneous = 4,
}
