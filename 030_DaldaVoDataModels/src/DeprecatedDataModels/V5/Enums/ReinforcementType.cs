/*
 * Reinforcement types numbered 0 to 2, each with a Description text made of spaced words.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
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
