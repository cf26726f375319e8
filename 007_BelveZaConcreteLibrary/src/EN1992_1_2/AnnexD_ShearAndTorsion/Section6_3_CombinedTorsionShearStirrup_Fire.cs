/*
 * Runs the stirrup part of the combined shear and torsion check on a fire-reduced section. The
 * constructor passes the section through GetBeamSectionFire and forwards both settings objects to
 * the base class, which holds all of the calculation logic.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion
{
    public class Section6_3_CombinedTorsionShearStirrup_Fire : Section6_3_CombinedTorsionShearStirrup
    {
        public override string Description { get; } = "Combined Shear and Torsion - Stirrup (EN 1992-1-2 D.4)";
        public override int EquationNo { get; } = 3043;

        internal Section6_3_CombinedTorsionShearStirrup_Fire(BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings, designSettings)
        {
        }
    }
}
