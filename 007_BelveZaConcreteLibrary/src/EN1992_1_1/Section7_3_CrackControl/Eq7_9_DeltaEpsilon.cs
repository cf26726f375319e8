/*
 * Computes the mean strain difference between steel and concrete as the larger of (σs − kt·fct,eff
 * / ρ·(1 + αe·ρ)) / Es and 0.6·σs / Es, with kt 0.6 for short-term and 0.4 for long-term loading.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Eq7_9_DeltaEpsilon
    {
        public string EquationNo { get; } = "Eq. 7.9";

        internal Eq7_9_DeltaEpsilon(
            bool shortTermLoading, 
            double sigmaS, 
            double fct_eff, 
            double rho_pEff, 
            double alpha_e, 
            double Es)
        {
            // The loading flags must be set before GetKt, which reads them.
            ShortTermLoading = shortTermLoading;
            LongTermLoading = !ShortTermLoading;
            SigmaS = sigmaS;
            kt = GetKt();
            this.fct_eff = fct_eff;
            Rho_pEff = rho_pEff;
            Alpha_e = alpha_e;
            this.Es = Es;

            DeltaEpsilon = GetDeltaEpsilon(); 
        }

        public double SigmaS { get; }
        public double kt { get; }
        public double fct_eff { get; }
        public double Rho_pEff { get; }
        public double Alpha_e { get; }
        public double Es { get; }
        public bool ShortTermLoading { get; }
        public bool LongTermLoading { get; }
        public double DeltaEpsilon { get; }

        private double GetDeltaEpsilon()
        {
            // σs = 250, fct,eff = 2.9, ρ = 0.02, αe = 6.67, Es = 200000 and kt = 0.4 give (250 −
            // 58·1.133) / 200000 ≈ 0.00092, above the 0.00075 floor.
            double term1 = (SigmaS - kt * fct_eff / Rho_pEff * (1 + Alpha_e*Rho_pEff)) / Es;
            double term2 = 0.6 * SigmaS / Es;

            return Math.Max(term1, term2);
        }

        private double GetKt()
        {
            if (ShortTermLoading) return 0.6;
            if (LongTermLoading) return 0.4;

            throw new Exception("Unknown load duration");
        }
    }
}
