/*
 * Computes the effective reinforcement ratio as the tension steel area over the effective concrete
 * area.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Eq7_10_rho_pEff
    {
        public string EquationNo { get; } = "Eq. 7.10";
        internal Eq7_10_rho_pEff(double As, double Ac_eff)
        {
            this.As = As;
            this.Ac_eff = Ac_eff;
            Ap = 0;
            Zeta1 = 0d;

            // Ap and Zeta1 are zero, so this is As / Ac_eff, e.g. 1000 / 50000 = 0.02.
            Rho_pEff = (As + Math.Pow(Zeta1,2)*Ap)/Ac_eff;


        }

        public double As { get; }
        public double Ap { get; }
        public double Ac_eff { get; }
        public double Zeta1 { get; }
        public double Rho_pEff { get; }
    }
}
