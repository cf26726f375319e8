/*
 * Runs the general combined torsion, shear and bending check on a fire-reduced beam section. The
 * constructor sends the incoming section through GetBeamSectionFire before the base constructor
 * runs, so every result the base class computes uses the reduced geometry. Beyond that, it only
 * sets its own description and equation number.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion
{
    public class Section6_3_CombinedTorsionBending_Fire : Section6_3_CombinedTorsionBending
    {
        public override string Description { get; } = "Combined Torsion, Shear and Bending (EN 1992-1-2 D.4)";
        public override int EquationNo { get; } = 3045;

        internal Section6_3_CombinedTorsionBending_Fire(BeamSection beamSection, FireSettings fireSettings,
            double cotTheta, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings, cotTheta, designSettings)
        {
        }
    }
}
