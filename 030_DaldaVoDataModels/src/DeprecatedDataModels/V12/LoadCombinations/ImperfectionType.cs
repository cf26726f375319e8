/*
 * Imperfection axis with explicit values; a default of 0 means None.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations
{
    internal enum ImperfectionType
    {
        None = 0,
        StrongAxis = 1,
        WeakAxis = 2
    }
}
