/*
 * Holds wall thickness, cover, two rebar nets, the reinforcement and the concrete; a new instance
 * leaves all of these null, the nets and materials included.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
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
