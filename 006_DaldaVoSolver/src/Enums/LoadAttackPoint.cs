/*
 * Explicit values 1 to 3, so the default value 0 matches no member.
 */
namespace DaldaVo.Solver.Enums
{
    public enum LoadAttackPoint
    {
        Top = 1,
        Middle = 2,
        Bottom = 3,
    }
}
