/*
 * No imperfection, or a strong or weak axis with an optional positive or negative sign.
 */
namespace DaldaVo.Solver.Enums
{
    public enum ImperfectionType
    {
        None,
        StrongAxis,
        PositiveStrongAxis,
        NegativeStrongAxis,
        WeakAxis,
        PositiveWeakAxis,
        NegativeWeakAxis
    }
}
