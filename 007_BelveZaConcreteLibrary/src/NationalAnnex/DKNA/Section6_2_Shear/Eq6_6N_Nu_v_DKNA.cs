/*
 * Gives the Danish strength reduction factor nu for shear, used in place of the general value.
 */
namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear
{
    public class Eq6_6N_Nu_v_DKNA : EN1992_1_1.Section6_2_Shear.Eq6_6N_Nu
    {
        internal Eq6_6N_Nu_v_DKNA(double fck) : base(fck)
        {
            Equation = "DK:NA (5.103 NA)";
            nu = Eq6_6N();
        }

        private double Eq6_6N()
        {
            double fck_MPa = fck / Math.Pow(10, 6);

            // The 0.45 floor applies above fck = 50 MPa. For example, 30 MPa gives 0.55, and 60
            // MPa gives 0.40, which is raised to 0.45.
            double nu = Math.Max(0.7 - fck_MPa / 200, 0.45);

            return nu;
        }
    }
}
