/*
 * Multiplies α2, α3 and α5, and does not let the product fall below 0.7. For example, 0.8·0.8·1 =
 * 0.64 becomes 0.7. There is no upper cap here.
 */
using System;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    public class Eq8_5_Alpha2_3_5
    {
        public string EquationNo { get; } = "Eq. 8.5";
        public Eq8_5_Alpha2_3_5(double alpha2, double alpha3, double alpha5)
        {
            Alpha2 = alpha2;
            Alpha3 = alpha3;
            Alpha5 = alpha5;

            Alpha235 = Math.Max(0.7, Alpha2 * Alpha3 * Alpha5);
        }

        public double Alpha2 { get; }
        public double Alpha3 { get; }
        public double Alpha5 { get; }
        public double Alpha235 { get; }
    }
}
