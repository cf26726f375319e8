/*
 * Derives the Eq. B.8c factors alpha1, alpha2 and alpha3 as the powers 0.7, 0.2 and 0.5 of 35/fcm,
 * with fcm converted from Pa to MPa.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_8c_Alpha
    {
        public string EquationNo { get; } = "Eq. B.8c";
        public EqB_8c_Alpha(double fcm)
        {
            this.fcm = fcm;
            var fcm_in_MPa = fcm / Math.Pow(10, 6);
            // E.g. fcm = 43e6: 35/43 ≈ 0.814, so alpha1 ≈ 0.866; fcm = 35e6 gives 1 for all three.
            this.alpha1 = Math.Pow(35 / fcm_in_MPa, 0.7);
            this.alpha2 = Math.Pow(35 / fcm_in_MPa, 0.2);
            this.alpha3 = Math.Pow(35 / fcm_in_MPa, 0.5);
        }

        public double fcm { get; }
        public double alpha1 { get; private set; }
        public double alpha2 { get; private set; }
        public double alpha3 { get; private set; }

    }
}
