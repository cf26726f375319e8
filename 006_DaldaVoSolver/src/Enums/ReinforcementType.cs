/*
 * Reinforcing steel production type: hot rolled, cold worked or quenched.
 */
namespace DaldaVo.Solver.Enums
{
    public enum ReinforcementType
    {
        HotRolled,
        ColdWorked,
        Quenched
    }
}
