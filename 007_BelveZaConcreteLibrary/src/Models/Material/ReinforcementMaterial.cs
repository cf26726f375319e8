/*
 * Holds a reinforcing steel's name, yield strength fyk, modulus Es, class, type, standard and
 * drawing label. Only fyk and Es can change after construction, through Update. Both Clone
 * overloads copy all values, and one of them swaps in a different standard.
 */
using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.Material
{
    public class ReinforcementMaterial
    {
        /// <summary>
        /// The initializer is overwritten by the constructor's canvasName argument, whose default
        /// is the same symbol.
        /// </summary>
        public string CanvasName { get; } = "ϕ";

        public ReinforcementMaterial(string name, double fyk, double Es, ReinforcingSteelClass @class = ReinforcingSteelClass.ClassB, ReinforceingSteelType type = ReinforceingSteelType.HotRolled, string canvasName = "ϕ", ReinforcementStandard standard = ReinforcementStandard.EN10080)
        {
            Name = name;
            this.fyk = fyk;
            this.Es = Es;

            Class = @class;
            Type = type;
            CanvasName = canvasName;
            Standard = standard;
        }

        public string Name { get; }
        public double fyk { get; private set; }
        public double Es { get; private set; }
        public ReinforcingSteelClass Class { get; }
        public ReinforceingSteelType Type { get; }
        public ReinforcementStandard Standard { get; }

        /// <summary>
        /// A null argument leaves its value unchanged; the change is made in place, so every holder
        /// of this instance sees it.
        /// </summary>
        internal void Update(double? fyk = null, double? Es = null)
        {
            if (fyk.HasValue)
            {
                this.fyk = fyk.Value;
            }

            if (Es.HasValue)
            {
                this.Es = Es.Value;
            }
        }

        internal ReinforcementMaterial Clone()
        {
            return new ReinforcementMaterial(Name, fyk, Es, Class, Type, CanvasName, Standard);
        }

        internal ReinforcementMaterial Clone(ReinforcementStandard standard)
        {
            return new ReinforcementMaterial(Name, fyk, Es, Class, Type, CanvasName, standard);
        }
    }
}
