/*
 * Reinforcement types, implicitly 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    internal enum ReinforcementType
    {
        HotRolled,
        ColdWorked,
        Quenched,
    }
}
