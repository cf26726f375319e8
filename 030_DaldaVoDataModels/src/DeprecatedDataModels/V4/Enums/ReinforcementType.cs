/*
 * Reinforcement types numbered 0 to 2, each Description giving its name as spaced words.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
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
