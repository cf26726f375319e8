/*
 * Computes the humidity factor Phi_RH from RH, h0 and fcm, choosing one of two forms by strength
 * and recording which one in EquationNo.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_3ab_Phi_RH
    {
        public EqB_3ab_Phi_RH(double fcm, double RH, double h0, double alpha1, double alpha2)
        {
            this.fcm = fcm;
            this.RH = RH;
            this.h0 = h0;
            Alpha1 = alpha1;
            Alpha2 = alpha2;

            Phi_RH = GetPhi_RH();
        }

        public double fcm { get; }
        public double RH { get; }
        public double h0 { get; }
        public double Alpha1 { get; }
        public double Alpha2 { get; }
        public double Phi_RH { get; }
        public string EquationNo { get; private set; }

        private double GetPhi_RH()
        {
            // Up to fcm = 35e6 the plain form applies. Example with RH = 50 and h0 = 0.15:
            // 150^(1/3) = 5.313 and 0.5 / 0.531 = 0.941, so Phi_RH = 1.941.
            if (fcm <= 35 * Math.Pow(10, 6))
            {
                EquationNo = "Eq. (B.3a)";
                return 1 + (1 - RH / 100) / (0.1 * Math.Pow(h0 * 1000, 1.0 / 3.0));
            }
            else
            {
                EquationNo = "Eq. (B.3b)";
                // Above the limit, the humidity term is scaled by Alpha1 and the whole sum by
                // Alpha2.
                return (1 + (1 - RH / 100) / (0.1 * Math.Pow(h0 * 1000, 1.0 / 3.0)) * Alpha1) * Alpha2;
            }
        }
    }
}
