/*
 * Aggregate kinds, Siliceous 0 and Calcareous 1 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal enum ConcreteAggregate
    {
        Siliceous,
        Calcareous,
    }
}
