/*
 * Reinforcement types numbered implicitly from 0 to 2 in order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal enum ReinforcementType
    {
        HotRolled,
        ColdWorked,
        Quenched,
    }
}
