/*
 * Imperfection axis with explicit values; the default 0 is None.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations
{
    internal enum ImperfectionType
    {
        None = 0,
        StrongAxis = 1,
        WeakAxis = 2
    }
}
