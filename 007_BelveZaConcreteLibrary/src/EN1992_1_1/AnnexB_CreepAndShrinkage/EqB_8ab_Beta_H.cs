/*
 * Computes Beta_H once in the constructor and records the equation used in EquationNo: Eq. B.8a
 * when fcm ≤ 35e6 (fcm in Pa), otherwise Eq. B.8b, where alpha3 scales both the constant term and
 * the cap.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_8ab_Beta_H
    {
        public EqB_8ab_Beta_H(double fcm, double RH, double h0, double alpha3)
        {
            this.fcm = fcm;
            this.RH = RH;
            this.h0 = h0;
            this.alpha3 = alpha3;
            // Runs last so that GetBeta_H reads inputs that are already assigned; it also sets
            // EquationNo as a side effect.
            this.Beta_H = this.GetBeta_H();
        }

        public double fcm { get; }
        public double RH { get; }
        public double h0 { get; }
        public double alpha3 { get; }
        public double Beta_H { get; }
        public string EquationNo { get; private set; }

        private double GetBeta_H()
        {
            if (fcm <= 35 * Math.Pow(10, 6))
            {
                EquationNo = "Eq. B.8a";
                // E.g. RH = 50, h0 = 200: 0.6^18 ≈ 0.0001, so 1.5·1.0001·200 + 250 ≈ 550, below
                // the 1500 cap.
                return Math.Min(1.5 * (1 + Math.Pow(0.012 * RH, 18)) * h0 + 250, 1500);
            }
            else
            {
                EquationNo = "Eq. B.8b";
                return Math.Min(1.5 * (1 + Math.Pow(0.012 * RH, 18)) * h0 + 250 * alpha3, 1500 * alpha3);
            }
        }
    }
}
