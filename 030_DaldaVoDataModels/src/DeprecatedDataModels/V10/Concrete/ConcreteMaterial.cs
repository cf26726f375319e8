/*
 * Concrete material properties; every one of them, Name included, is null on a new instance.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal class ConcreteMaterial
    {
        public string Name { get; set; }
        public double? AggregateSize { get; set; }
        public double? CompressiveStrength { get; set; }
        public CementClass? CementClass { get; set; }
        public ConcreteAggregate? AggregateType { get; set; }
    }
}
