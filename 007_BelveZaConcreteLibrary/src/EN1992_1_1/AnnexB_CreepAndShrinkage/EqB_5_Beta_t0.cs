/*
 * Computes the loading-age factor Beta_t0 = 1 / (0.1 + t0^0.2). For t0 = 28 this is 1 / (0.1 +
 * 1.947) = 0.488.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_5_Beta_t0
    {
        public EqB_5_Beta_t0(double t0)
        {
            this.t0 = t0;
            Beta_t0 = 1 / (0.1 + Math.Pow(t0, 0.2)); //Eq. B.5
        }
        public string EquationNo { get; } = "Eq. B.5";
        public double t0 { get; private set; }
        public double Beta_t0 { get; private set; }
    }
}
