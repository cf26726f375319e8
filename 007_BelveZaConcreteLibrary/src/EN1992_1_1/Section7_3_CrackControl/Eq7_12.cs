/*
 * Computes the equivalent bar diameter as the sum of squared diameters over the sum of diameters.
 */
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Eq7_12_Øeq
    {
        public string EquationNo { get; } = "Eq. 7.12";
        internal Eq7_12_Øeq(List<double> øValues)
        {
            ØValues = øValues;
            double øSquaredSum = 0;
            double øSum = 0;

            foreach (var item in ØValues)
            {
                øSquaredSum += 1*Math.Pow(item,2);
                øSum += 1 * item;
            }

            // Bars 16 and 20 give (256 + 400) / 36 ≈ 18.2; an empty list gives 0 / 0 = NaN.
            Øeq = øSquaredSum / øSum;
        }

        public List<double> ØValues { get; }
        public double Øeq { get; }
    }
}
