/*
 * Groups a wall's thickness and cover, its primary and secondary rebar nets, the reinforcement
 * material and the concrete; every property is nullable and stays null until assigned.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class ConcreteWallProperties
    {
        public double? Thickness { get; set; }
        public double? Cover { get; set; }
        public RebarNet? PrimaryRebarNet { get; set; }
        public RebarNet? SecondaryRebarNet { get; set; }
        public ReinforcementMaterial? LongitudinalReinforcement { get; set; }

        public ConcreteMaterial? Concrete { get; set; }

    }
}
