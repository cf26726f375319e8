/*
 * Computes the notional size h0 = 2 Ac / u. Ac = 0.09 and u = 1.2 give 0.15, and u = 0 gives
 * infinity.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class EqB_6_h0
    {
        public EqB_6_h0(double Ac, double u)
        {
            this.Ac = Ac;
            this.u = u;

            h0 = 2 * Ac / u;
        }
        public string EquationNo { get; } = "Eq. B.6";
        public double Ac { get; private set; }
        public double u { get; private set; }
        public double h0 { get; private set; }
    }
}
