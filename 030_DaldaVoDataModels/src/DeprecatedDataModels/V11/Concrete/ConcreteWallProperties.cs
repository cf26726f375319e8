/*
 * Describes a concrete wall: optional thickness and cover, primary and secondary rebar nets, and
 * separate longitudinal reinforcement and concrete materials.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    internal class ConcreteWallProperties
    {
        public double? Thickness { get; set; }

        public double? Cover { get; set; }

        public RebarNet PrimaryRebarNet { get; set; }

        public RebarNet SecondaryRebarNet { get; set; }

        public ReinforcementMaterial LongitudinalReinforcement { get; set; }

        public ConcreteMaterial Concrete { get; set; }
    }
}
