/*
 * Checks torsion stirrups using the inherited procedure. The one change is that the maximum
 * torsional resistance is built as the Danish variant, so the Danish torsion nu flows into that
 * check.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_3_Torsion;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_3_Torsion
{
    public class Section6_3_TorsionStirrups_DKNA : EN1992_1_1.Section6_3_Torsion.Section6_3_TorsionStirrups
    {
        internal Section6_3_TorsionStirrups_DKNA(BeamSection beamSection, IConcreteDesignFactors designFactors) : base(beamSection, designFactors)
        {
        }

        protected override EN1992_1_1.Section6_3_Torsion.Eq6_30_TRdMax GetEq6_30_TRdMax()
        {
            // The beam's concrete fck, its CotTheta and the inherited GammaC, Ak and AlphaCC are
            // forwarded. tef_Min is used as the wall thickness.
            return new Eq6_30_TRdMax_DKNA(BeamSection.ConcreteSection.Material.fck, GammaC, Ak, tef_Min, BeamSection.CotTheta, AlphaCC);
        }
    }
}
