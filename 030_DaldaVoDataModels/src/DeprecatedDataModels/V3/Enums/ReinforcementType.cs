/*
 * Reinforcement types numbered 0 to 2, with Description texts that spell each member name as
 * spaced words.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
{
    internal enum ReinforcementType
    {
        [Description("Hot rolled")]
        HotRolled,
        [Description("Cold worked")]
        ColdWorked,
        [Description("Quenched")]
        Quenched,
    }
}
