/*
 * Describes a circular column section by diameter and cover, with one bar diameter and one bar
 * count for all longitudinal bars, plus stirrups and the two materials.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class RoundConcreteColumnProperties
    {
        public Stirrups? Stirrups { get; set; }
        public ReinforcementMaterial? LongitudinalReinforcement { get; set; }
        public ConcreteMaterial? Concrete { get; set; }
        public double? Diameter { get; set; }
        public double? Cover { get; set; }
        public double? RebarDiameter { get; set; }
        public int? NumberRebars { get; set; }
    }
}
