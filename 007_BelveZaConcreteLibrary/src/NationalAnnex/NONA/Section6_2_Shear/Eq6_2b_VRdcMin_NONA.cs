/*
 * Computes the minimum shear resistance using the same k1 rule and the same 65 MPa fck cap as the
 * Norwegian VRd,c, so the two results stay consistent.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section6_2_Shear
{
    public class Eq6_2b_VRdcMin_NONA : EN1992_1_1.Section6_2_Shear.Eq6_2b_VRdcMin
    {
        internal Eq6_2b_VRdcMin_NONA(double fck, double gammaC, double bw, double d, double NEd, double Ac, double alphaCC)
            : base(fck, gammaC, bw, d, NEd, Ac, alphaCC)
        {
        }

        protected override double GetK1(double sigma_cp)
        {
            return Eq6_2a_VRdc_NONA.K1(sigma_cp);
        }

        protected override Eq6_3N_Vmin GetEq6_3N_Vmin()
        {
            // The general vmin is reused, but it receives the capped fck instead of the actual
            // value.
            return new Eq6_3N_Vmin(Math.Min(fck, Eq6_2a_VRdc_NONA.MaxFck), d);
        }
    }
}
