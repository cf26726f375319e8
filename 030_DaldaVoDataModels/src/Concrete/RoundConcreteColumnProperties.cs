/*
 * Describes a circular concrete column: stirrups, longitudinal reinforcement, concrete, outer
 * diameter and cover, with one rebar diameter and one count that apply to every bar.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class RoundConcreteColumnProperties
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
