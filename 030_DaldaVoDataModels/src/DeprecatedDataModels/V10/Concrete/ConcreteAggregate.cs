/*
 * Aggregate kinds, implicitly 0 and 1 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal enum ConcreteAggregate
    {
        Siliceous,
        Calcareous,
    }
}
