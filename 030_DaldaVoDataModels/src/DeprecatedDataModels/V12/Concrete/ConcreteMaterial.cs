/*
 * Stores a concrete grade by value, with name, aggregate size, compressive strength, cement class
 * and aggregate type, all nullable.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class ConcreteMaterial
    {
        public string? Name { get; set; }
        public double? AggregateSize { get; set; }
        public double? CompressiveStrength { get; set; }
        public CementClass? CementClass { get; set; }
        public ConcreteAggregate? AggregateType { get; set; }
    }
}
