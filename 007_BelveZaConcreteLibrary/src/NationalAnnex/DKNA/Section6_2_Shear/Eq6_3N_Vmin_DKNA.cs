/*
 * Computes the Danish minimum shear stress vmin in the constructor, working in MPa and storing the
 * result in Pa.
 */
namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear
{
    public class Eq6_3N_Vmin_DKNA : EN1992_1_1.Section6_2_Shear.Eq6_3N_Vmin
    {
        public double Gamma_C
        {
            get;
        }

        internal Eq6_3N_Vmin_DKNA(double fck, double gammaC, double d) : base(fck, d)
        {
            // Gamma_C must be set before Eq6_3N runs, because that method divides by it.
            Gamma_C = gammaC;
            Equation = "DK:NA 6.2.2(1)";
            Vmin = Eq6_3N();
        }

        private double Eq6_3N()
        {
            double fck_MPa = fck / Math.Pow(10, 6);
            // k comes from the base class. With k = 2, fck = 30 MPa and Gamma_C = 1.5: 0.034 ·
            // 2.83 · 5.48 ≈ 0.527 MPa, stored as 0.527e6 Pa.
            double vmin = (0.051 / Gamma_C) * Math.Pow(k, 1.5) * Math.Pow(fck_MPa, 0.5) * Math.Pow(10, 6);
            return vmin;
        }
    }
}
