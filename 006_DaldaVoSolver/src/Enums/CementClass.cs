/*
 * Cement class S, N or R; ClassS is the default value.
 */
namespace DaldaVo.Solver.Enums
{
    public enum CementClass
    {
        ClassS,
        ClassN,
        ClassR
    }
}
