/*
 * Adapts the concrete shear resistance without shear reinforcement to the Norwegian annex. It
 * overrides three things: the axial-stress factor k1, the CRd,c coefficient, and a cap on the fck
 * used in shear. K1 and MaxFck are static so that the minimum-resistance class can reuse them.
 */
using BelveZa.Concrete.Library.Models.Material;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section6_2_Shear
{
    public class Eq6_2a_VRdc_NONA : EN1992_1_1.Section6_2_Shear.Eq6_2a_VRdc
    {
        internal static double K1(double sigma_cp)
        {
            // Only the sign of sigma_cp matters: a negative value gives 0.3, and zero or positive
            // gives 0.15.
            return sigma_cp < 0 ? 0.3 : 0.15;
        }
        internal static double MaxFck
        {
            get;
        } = 65 * Math.Pow(10, 6); // 6.2.2(6)

        internal Eq6_2a_VRdc_NONA(ConcreteMaterial material, double gamma_C, double Asl, double bw, double d, double NEd, double Ac, double alphaCC)
            : base(material, gamma_C, Asl, bw, d, NEd, Ac, alphaCC)
        {
        }

        protected override double GetK1(double sigma_cp)
        {
            return K1(sigma_cp);
        }

        protected override double GetCRd_c()
        {
            // dg is in metres, so 0.016 is a 16 mm aggregate. Both conditions are needed for 0.18.
            // With Gamma_C = 1.5 the result is 0.12; otherwise it is 0.10.
            double val = Material.dg >= 0.016 && Material.MeetsCoarseAggregateCriteria ? 0.18 : 0.15;
            return val / Gamma_C;
        }

        protected override double GetFckForShear()
        {
            // fck is capped at 65 MPa. For example, 80 MPa concrete is treated as 65 MPa in shear.
            return Math.Min(fck, MaxFck);
        }
    }
}
