/*
 * Checks longitudinal torsion reinforcement in fire by giving the general torsion check a
 * fire-reduced beam section, with its own description and equation number.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion
{
    public class Section6_3_TorsionLongitudinal_Fire : Section6_3_TorsionLongitudinal
    {
        public override string Description { get; } = "Torsion Capacity - Longitudinal Reinforcement (EN 1992-1-2 D.4)";
        public override int EquationNo { get; } = 3041;
        /// <summary>
        /// The section is reduced before the base constructor runs, so the base calculation only
        /// receives the fire-reduced section and never beamSection itself.
        /// </summary>
        internal Section6_3_TorsionLongitudinal_Fire(BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings, designSettings)
        {
        }
    }
}
