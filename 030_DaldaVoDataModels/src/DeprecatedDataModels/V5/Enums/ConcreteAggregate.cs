/*
 * Aggregate kinds, Siliceous 0 and Calcareous 1 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
{
    internal enum ConcreteAggregate
    {
        Siliceous,
        Calcareous,
    }
}
