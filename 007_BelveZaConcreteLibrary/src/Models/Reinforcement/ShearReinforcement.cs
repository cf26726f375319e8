/*
 * Pairs a rebar with its spacing and reinforcement material, all fixed at construction and stored
 * as given without checks; the rectangular subtype builds corner geometry on top of these.
 */
using BelveZa.Concrete.Library.Models.Material;


namespace BelveZa.Concrete.Library.Models.Reinforcement
{
    public class ShearReinforcement
    {
        public ShearReinforcement(Rebar rebar, double spacing, ReinforcementMaterial material)
        {
            Rebar = rebar;
            Spacing = spacing;
            Material = material;
        }

        public Rebar Rebar { get; }
        public double Spacing { get; }
        public ReinforcementMaterial Material { get; }
    }
}
