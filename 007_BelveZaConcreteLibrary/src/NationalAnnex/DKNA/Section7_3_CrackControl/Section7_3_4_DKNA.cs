/*
 * Runs the general crack-width check, except that the crack-spacing step is built with the Danish
 * variant so that k3 depends on cover.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section7_3_CrackControl
{
    public class Section7_3_4_DKNA : EN1992_1_1.Section7_3_CrackControl.Section7_3_4
    {
        internal Section7_3_4_DKNA(BeamSection beamSection, SLSSettings slsSettings) : base(beamSection, slsSettings)
        {
        }

        protected override EN1992_1_1.Section7_3_CrackControl.Eq7_11_Srmax GetEq7_11_Srmax()
        {
            // Only c, rho_p,eff and the equivalent diameter are passed, so all four k factors
            // arrive as NaN and k3 is computed from the cover.
            return new Eq7_11_Srmax_DKNA(GetCDistance(), Eq7_10.Rho_pEff, Eq7_12.Øeq);
        }
    }
}
