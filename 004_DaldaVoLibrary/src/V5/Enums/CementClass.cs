using System.ComponentModel;

namespace DaldaVo.Library.V5.Enums;

/// <summary> Classes for cement </summary>
public enum CementClass : int
{
    /// <summary> Class S </summary>
    [Description("S")]
    ClassS = 0,

    /// <summary> Class N </summary>
    [Description("N")]
    ClassN = 1,

    /// <summary> Class R </summary>
    [Description("R")]
    ClassR = 2,
}
