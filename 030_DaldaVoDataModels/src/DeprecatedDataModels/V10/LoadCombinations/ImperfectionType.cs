/*
 * Imperfection axis choice; None is 0, so a default value means no imperfection.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations
{
    internal enum ImperfectionType
    {
        None = 0,
        StrongAxis = 1,
        WeakAxis = 2,
    }
}
