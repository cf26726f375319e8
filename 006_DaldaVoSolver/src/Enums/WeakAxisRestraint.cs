/*
 * Four weak-axis restraint options: free, restraint, top restraint or bottom restraint.
 */
namespace DaldaVo.Solver.Enums;
public enum WeakAxisRestraint
{
    Free,
    Restraint,
    TopRestraint,
    BottomRestraint,
}
