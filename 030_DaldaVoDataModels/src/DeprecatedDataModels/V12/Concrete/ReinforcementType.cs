/*
 * Reinforcement types numbered 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal enum ReinforcementType
    {
        HotRolled,
        ColdWorked,
        Quenched,
    }
}
