/*
 * Reinforcement types numbered 0 to 2, with Descriptions giving spaced-word names.
 */
using System.ComponentModel;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums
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
