/*
 * Load duration classes from Instantaneous to Permement, stored as 0 to 4.
 */
namespace DaldaVo.Solver.Enums
{
    public enum LoadDuration
    {
        Instantaneous,
        ShortTerm,
        MediumTerm,
        LongTerm,
        Permement,
    }
}
