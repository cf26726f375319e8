/*
 * Aggregate kinds numbered 0 and 1 implicitly.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums
{
    internal enum ConcreteAggregate
    {
        Siliceous,
        Calcareous,
    }
}
