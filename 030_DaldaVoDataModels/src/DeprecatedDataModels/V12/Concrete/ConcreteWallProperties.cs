/*
 * Describes a wall section by thickness and cover, with a primary and a secondary RebarNet plus
 * the reinforcement and concrete materials.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class ConcreteWallProperties
    {
        public double? Thickness { get; set; }
        public double? Cover { get; set; }
        public RebarNet? PrimaryRebarNet { get; set; }
        public RebarNet? SecondaryRebarNet { get; set; }
        public ReinforcementMaterial? LongitudinalReinforcement { get; set; }
        public ConcreteMaterial? Concrete { get; set; }
    }
}
