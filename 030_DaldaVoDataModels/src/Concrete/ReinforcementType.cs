/*
 * Reinforcement production types with explicit values 0 to 2.
 */
namespace DaldaVo.DataModels.Concrete
{
    public enum ReinforcementType
    {
        HotRolled = 0,
        ColdWorked = 1,
        Quenched = 2,
    }
}
