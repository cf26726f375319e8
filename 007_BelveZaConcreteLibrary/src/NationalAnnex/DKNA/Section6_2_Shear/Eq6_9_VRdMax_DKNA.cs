/*
 * Computes the maximum shear resistance by the general method. The only difference is that the nu
 * factor comes from the Danish shear variant.
 */
using BelveZa.Concrete.Library.Models.Material;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear
{
    public class Eq6_9_VRdMax_DKNA : EN1992_1_1.Section6_2_Shear.Eq6_9_VRdMax
    {
        internal Eq6_9_VRdMax_DKNA(double fck, double gammaC, double CotTheta, double bw, double z, double sigmaCp, double alphaCC) : base(fck, gammaC, CotTheta, bw, z, sigmaCp, alphaCC)
        {
        }

        protected override EN1992_1_1.Section6_2_Shear.Eq6_6N_Nu GetEq6_6N_Nu()
        {
            // This is the shear nu with the 0.45 floor, not the torsion variant.
            return new Eq6_6N_Nu_v_DKNA(fck);
        }
    }
}
