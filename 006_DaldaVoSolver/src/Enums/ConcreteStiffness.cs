/*
 * Picks the stiffness service and section that the concrete adapter uses.
 */
namespace DaldaVo.Solver.Enums
{
    internal enum ConcreteStiffness
    {
        ULS,
        SLS,
        ALS,
        PreFire,
        Fire
    }
}
