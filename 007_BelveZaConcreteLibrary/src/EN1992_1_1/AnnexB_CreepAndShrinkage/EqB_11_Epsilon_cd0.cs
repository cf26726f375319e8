/*
 * Computes the basic drying shrinkage strain from mean strength fcm, a humidity factor BetaRH and
 * the cement class, which fixes two coefficients.
 */
using BelveZa.Concrete.Library.Enums;
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_11_Epsilon_cd0
    {
        public EqB_11_Epsilon_cd0(double fcm, double betaRH, CementClass cementClass)
        {
            this.fcm = fcm;
            BetaRH = betaRH;
            CementClass = cementClass;

            // SetAlpha must run first: the formula below reads Alpha_ds1 and Alpha_ds2, which are
            // still zero until it runs.
            SetAlpha();

            // Example with ClassN, fcm = 38e6 and BetaRH = 1.356: exp(-0.12 * 3.8) = 0.634, then
            // (220 + 440) * 0.634 * 0.85 = 355.6, and times 1e-6 and BetaRH this gives about
            // 4.82e-4.
            Epsilon_cd0 = 0.85 * ((220 + 110 * Alpha_ds1) * Math.Exp(-Alpha_ds2 * fcm / fcm0)) * Math.Pow(10, -6) * BetaRH;
        }

        public string EquationNo { get; } = "Eq. B.11";

        public double fcm { get; }
        public double fcm0 { get; } = 10 * Math.Pow(10, 6);
        public double BetaRH { get; }
        public CementClass CementClass { get; }

        public double Epsilon_cd0 { get; private set; }
        public double Alpha_ds1 { get; private set; }
        public double Alpha_ds2 { get; private set; }

        private void SetAlpha()
        {
            switch (CementClass)
            {
                case CementClass.ClassS:
                    Alpha_ds1 = 3;
                    Alpha_ds2 = 0.13;
                    break;
                case CementClass.ClassN:
                    Alpha_ds1 = 4;
                    Alpha_ds2 = 0.12;
                    break;
                case CementClass.ClassR:
                    Alpha_ds1 = 6;
                    Alpha_ds2 = 0.11;
                    break;
                // Any enum value other than the three listed stops construction with an exception.
                default: throw new Exception($"Unknown Cement Class Type - {CementClass}");
            }
        }
    }
}
