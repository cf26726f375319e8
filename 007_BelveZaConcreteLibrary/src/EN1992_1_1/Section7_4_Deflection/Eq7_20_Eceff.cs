/*
 * Computes the effective concrete modulus for creep as Ecm / (1 + φ); Ecm = 33000 with φ = 2 gives
 * 11000.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection
{
    public class Eq7_20_Eceff
    {
        public string EquationNo { get; } = "Eq. 7.20";
        internal Eq7_20_Eceff(double Ecm, double phi_Inf_t0)
        {
            this.Ecm = Ecm;
            Phi_Inf_t0 = phi_Inf_t0;


            Ec_eff = this.Ecm / (1+Phi_Inf_t0);
        }

        public double Ecm { get; private set; }
        public double Phi_Inf_t0 { get; private set; }
        public double Ec_eff { get; }
    }
}
