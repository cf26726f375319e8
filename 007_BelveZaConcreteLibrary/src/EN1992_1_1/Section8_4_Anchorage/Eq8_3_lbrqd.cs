/*
 * Works out the basic required anchorage length Ø/4·σsd/fbd. For example, Ø 0.020, σsd 434.8·10⁶
 * and fbd 2.7·10⁶ give about 0.805.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    public class Eq8_3_lbrqd
    {
        public string EquationNo { get; } = "Eq. 8.3";

        internal Eq8_3_lbrqd(double ø, double sigma_sd, double fbd)
        {
            Ø = ø;
            Sigma_sd = sigma_sd;
            this.fbd = fbd;
            lbrqd = Ø / 4 * Sigma_sd / fbd;
        }

        public double Ø { get; }
        public double Sigma_sd { get; }
        public double fbd { get; }
        public double lbrqd { get; }
    }
}
