/*
 * Aggregate kinds for concrete, pinned explicitly to the values 0 and 1.
 */
namespace DaldaVo.DataModels.Concrete
{
    public enum ConcreteAggregate
    {
        Siliceous = 0,
        Calcareous = 1,
    }
}
