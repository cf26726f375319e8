
/*
 * Names a concrete grade and holds compressive strength, aggregate size and type, and cement
 * class, all optional.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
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
