/*
 * Computes Beta_fcm = 16.8 / sqrt(fcm / 10^6). For fcm = 38e6 this is 16.8 / 6.164 = 2.725, and
 * fcm = 0 yields infinity.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_4_beta_fcm
    {
        public EqB_4_beta_fcm(double fcm)
        {
            this.fcm = fcm;

            double fcm_temp = this.fcm / Math.Pow(10, 6);

            Beta_fcm = 16.8 / Math.Sqrt(fcm_temp);
        }

        public string EquationNo { get; } = "Eq. B.4";

        public double fcm { get; }

        public double Beta_fcm { get; }
    }
}
