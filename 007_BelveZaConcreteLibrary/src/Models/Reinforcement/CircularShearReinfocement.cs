/*
 * Shear reinforcement subtype with no state of its own; its Clone builds a new instance from a
 * cloned rebar and material while keeping the same spacing.
 */
using BelveZa.Concrete.Library.Models.Material;

namespace BelveZa.Concrete.Library.Models.Reinforcement
{
    public class CircularShearReinfocement : ShearReinforcement
    {
        public CircularShearReinfocement(Rebar rebar, double spacing, ReinforcementMaterial material) : base(rebar, spacing, material)
        {
        }

        internal new CircularShearReinfocement Clone()
        {
            CircularShearReinfocement result = new CircularShearReinfocement(Rebar.Clone(), Spacing, Material.Clone());
            return result;
        }
    }
}
