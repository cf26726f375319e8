/*
 * Fire exposure kind: standard or external fire; StandardFire is the default.
 */
namespace DaldaVo.Solver.Enums
{
    public enum FireType
    {
        StandardFire,
        ExternalFire
    }
}
