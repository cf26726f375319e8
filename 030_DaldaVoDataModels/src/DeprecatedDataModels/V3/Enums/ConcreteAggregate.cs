/*
 * Aggregate kinds, implicitly 0 and 1 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums
{
    internal enum ConcreteAggregate
    {
        Siliceous,
        Calcareous,
    }
}
