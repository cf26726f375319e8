/*
 * Computes the maximum torsional resistance by the general method, but with the Danish torsion nu
 * factor supplied through the override hook.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_3_Torsion
{
    public class Eq6_30_TRdMax_DKNA : EN1992_1_1.Section6_3_Torsion.Eq6_30_TRdMax
    {
        internal Eq6_30_TRdMax_DKNA(double fck, double gammaC, double Ak, double tef_i, double cotTheta, double alphaCC) : base(fck, gammaC, Ak, tef_i, cotTheta, alphaCC)
        {
        }

        protected override Eq6_6N_Nu GetEq6_6N_Nu()
        {
            // Uses the torsion nu, which has no floor, not the shear variant.
            return new Eq6_6N_Nu_t_DKNA(fck);
        }
    }
}
