/*
 * Gives the Danish nu factor for torsion, which is 0.7 times the unfloored shear expression.
 */
namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_3_Torsion
{
    public class Eq6_6N_Nu_t_DKNA : EN1992_1_1.Section6_2_Shear.Eq6_6N_Nu
    {
        internal Eq6_6N_Nu_t_DKNA(double fck) : base(fck)
        {
            Equation = "DK:NA (5.104 NA)";
            nu = Eq6_6N();
        }

        private double Eq6_6N()
        {
            double fck_MPa = fck / Math.Pow(10, 6);

            // There is no lower bound here. For example, fck = 30 MPa gives 0.7 · 0.55 = 0.385,
            // and the value reaches zero at 140 MPa.
            double nu = 0.7 * (0.7 - fck_MPa / 200);

            return nu;
        }
    }
}
