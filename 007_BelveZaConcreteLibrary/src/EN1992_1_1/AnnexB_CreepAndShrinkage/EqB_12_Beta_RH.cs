/*
 * Computes the humidity factor BetaRH = 1.55 (1 - (RH/100)^3). For RH = 50 this is 1.55 * 0.875 =
 * 1.356, and RH = 100 gives 0.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_12_Beta_RH
    {

        public double RH_0 { get; } = 100;
        public string EquationNo { get; } = "Eq. B.12";


        public EqB_12_Beta_RH(double RH)
        {
            this.RH = RH;

            BetaRH = 1.55 * (1 - System.Math.Pow(RH / RH_0, 3));
        }

        public double RH { get; }

        public double BetaRH { get; private set; }
    }
}
