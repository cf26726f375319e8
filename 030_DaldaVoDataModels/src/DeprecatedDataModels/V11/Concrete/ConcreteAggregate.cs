/*
 * Aggregate kinds numbered 0 and 1 implicitly by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    internal enum ConcreteAggregate
    {
        Siliceous,
        Calcareous,
    }
}
