/*
 * Computes the time factor Beta_c_t_t0 for a load applied at age t0, evaluated at time t, with
 * betaH as the curve parameter.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_7_Beta_c_t_t0
    {
        public EqB_7_Beta_c_t_t0(double t, double t0, double betaH)
        {
            this.t = t;
            this.t0 = t0;
            BetaH = betaH;

            Beta_c_t_t0 = GetBeta_c_t_t0();
        }

        public string EquationNo { get; } = "Eq. B.7";

        public double t { get; }
        public double t0 { get; }
        public double BetaH { get; }
        public double Beta_c_t_t0 { get; }

        private double GetBeta_c_t_t0()
        {
            // An infinite t is handled first because the general formula would give infinity over
            // infinity, which is NaN, so the limit 1 is returned directly.
            if (double.IsPositiveInfinity(t))
            {
                return 1; //t => ∞
            }
            else
            {
                return Math.Pow((t - t0) / (BetaH + t - t0), 0.3);
            }
        }
    }
}
