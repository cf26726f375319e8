/*
 * Combines the alpha factors into the design anchorage length α1·α235·α4·lbrqd and never returns
 * less than lbmin. α235 is the combined α2·α3·α5 product, floored at 0.7 by Eq8_5_Alpha2_3_5.
 */
using System;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    public class Eq8_4_lbd
    {
        public string EquationNo { get; } = "Eq. 8.4";



        internal Eq8_4_lbd(double alpha1, double alpha2, double alpha3, double alpha4, double alpha5, double lbrqd, double lbmin)
        {
            Alpha1 = alpha1;
            Alpha2 = alpha2;
            Alpha3 = alpha3;
            Alpha4 = alpha4;
            Alpha5 = alpha5;
            this.lbrqd = lbrqd;
            this.lbmin = lbmin;

            this.Eq8_5_Alpha2_3_5 = new Eq8_5_Alpha2_3_5(Alpha2, Alpha3, Alpha5);

            Alpha235 = Eq8_5_Alpha2_3_5.Alpha235;
            lbd = Alpha1 * Eq8_5_Alpha2_3_5.Alpha235 * Alpha4 * lbrqd;
            // For example, α235 0.7 and lbrqd 0.805 give 0.5635, which stays because it exceeds an
            // lbmin of 0.2415.
            lbd = Math.Max(lbd, lbmin);
        }

        public double Alpha1 { get; }
        public double Alpha2 { get; }
        public double Alpha3 { get; }
        public double Alpha4 { get; }
        public double Alpha5 { get; }
        public double lbrqd { get; }
        public double lbmin { get; }
        public double Alpha235 { get; }
        public double lbd { get; }
        public Eq8_5_Alpha2_3_5 Eq8_5_Alpha2_3_5 { get; }
    }
}
