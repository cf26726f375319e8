/*
 * Describes a concrete material by name, aggregate size, compressive strength, cement class and
 * aggregate type; every property is nullable, so a new instance starts with all of them unset.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class ConcreteMaterial
    {
        public string? Name { get; set; }
        public double? AggregateSize { get; set; }
        public double? CompressiveStrength { get; set; }
        public CementClass? CementClass { get; set; }
        public ConcreteAggregate? AggregateType { get; set; }
    }
}
