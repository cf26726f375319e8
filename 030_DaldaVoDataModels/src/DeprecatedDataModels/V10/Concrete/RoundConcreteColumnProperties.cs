/*
 * Round column with one rebar diameter and count for all bars, plus stirrups, reinforcement and
 * concrete; every property is null until it is set.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal class RoundConcreteColumnProperties
    {
        public Stirrups Stirrups { get; set; }

        public ReinforcementMaterial LongitudinalReinforcement { get; set; }

        public ConcreteMaterial Concrete { get; set; }

        public double? Diameter { get; set; }
        public double? Cover { get; set; }
        public double? RebarDiameter { get; set; }
        public int? NumberRebars { get; set; }
    }
}
