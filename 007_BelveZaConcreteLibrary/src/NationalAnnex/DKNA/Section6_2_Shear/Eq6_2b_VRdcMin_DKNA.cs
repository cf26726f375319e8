/*
 * Plugs the Danish minimum shear resistance into the general calculation: the inherited result is
 * kept, and only the minimum-stress helper is swapped for the Danish one.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear
{
    public class Eq6_2b_VRdcMin_DKNA : EN1992_1_1.Section6_2_Shear.Eq6_2b_VRdcMin
    {
        internal Eq6_2b_VRdcMin_DKNA(double fck, double gammaC, double bw, double d, double NEd, double Ac, double alphaCC)
            : base(fck, gammaC, bw, d, NEd, Ac, alphaCC)
        {
        }

        /// <summary>
        /// Called by the base class, so the Danish vmin feeds its result; the base fields fck,
        /// Gamma_C and d are passed straight through.
        /// </summary>
        protected override Eq6_3N_Vmin GetEq6_3N_Vmin()
        {
            return new NationalAnnex.DKNA.Section6_2_Shear.Eq6_3N_Vmin_DKNA(fck, Gamma_C, d);
        }
    }
}
