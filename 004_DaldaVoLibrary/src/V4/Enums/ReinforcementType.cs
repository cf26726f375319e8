using System.ComponentModel;

namespace DaldaVo.Library.V4.Enums;

/// <summary> Reinforcement type </summary>
public enum ReinforcementType : int
{
    /// <summary> Hot rolled </summary>
    [Description("Hot rolled")]
    HotRolled = 0,

    /// <summary> Cold worked </summary>
    [Description("Cold worked")]
    ColdWorked = 1,

    /// <summary> Quenched </summary>
    [Description("Quenched")]
    Quenched = 2,
}
