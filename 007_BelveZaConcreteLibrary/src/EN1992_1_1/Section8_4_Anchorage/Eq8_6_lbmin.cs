/*
 * Works out the tension minimum anchorage length as the largest of 0.3·lbrqd, 10Ø and 0.1. For
 * example, Ø 0.012 and lbrqd 0.4 give max(0.12, 0.12, 0.1) = 0.12.
 */
using System;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    public class Eq8_6_lbmin
    {
        public string EquationNo { get; } = "Eq. 8.6";


        internal Eq8_6_lbmin(double ø, double lbrqd)
        {
            Ø = ø;
            this.lbrqd = lbrqd;
            lbmin = GetLbmin();
        }

        public double Ø { get; }
        public double lbrqd { get; }
        public double lbmin { get; }

        private double GetLbmin()
        {
            //Tension
            double lbminEq1 = 0.30 * lbrqd;

            double lbminEq2 = 10 * Ø;

            double lbminEq3 = 0.1;

            return Math.Max(Math.Max(lbminEq1, lbminEq2), lbminEq3);
        }
    }
}
