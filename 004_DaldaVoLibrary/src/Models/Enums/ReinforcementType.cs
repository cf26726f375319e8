using System.ComponentModel;

namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// The labels name how the bar is produced, and each member's summary gives the strength tied to
/// it.
/// </summary>
public enum ReinforcementType
{
    /// <summary>
    /// Reinforcements Strenght is 500
    /// </summary>
    [Description("Hot rolled")]
    HotRolled,
    /// <summary>
    /// Reinforcements Strenght is 550
    /// </summary>
    [Description("Cold worked")]
    ColdWorked,
    /// <summary>
    /// Reinforcements Strenght is 700
    /// </summary>
    [Description("Quenched")]
    Quenched
}
