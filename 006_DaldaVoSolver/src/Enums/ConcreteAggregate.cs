/*
 * Concrete aggregate kind, siliceous or calcareous; Siliceous is the default value.
 */
namespace DaldaVo.Solver.Enums
{
    public enum ConcreteAggregate
    {
        Siliceous,
        Calcareous
    }
}
