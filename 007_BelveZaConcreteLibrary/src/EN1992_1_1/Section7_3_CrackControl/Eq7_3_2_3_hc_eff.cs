/*
 * Computes the effective tension height as the smallest of 2.5·(h − d), (h − x) / 3 and h / 2,
 * clamped to at least zero and at least hcEffMin.
 */
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Eq7_3_2_3_hc_eff
    {

        internal Eq7_3_2_3_hc_eff(double h, double d, double x, double hcEffMin = 0)
        {
            this.h = h;
            this.d = d;
            this.x = x;
            this.hcEffMin = hcEffMin;

            double term1 = 2.5 * (h - d);
            double term2 = (h - x) / 3;
            double term3 = h / 2;

            // h = 500, d = 450 and x = 150 give min(125, 116.7, 250) = 116.7.
            hc_Eff = Math.Min(Math.Min(term1, term2),term3);
            hc_Eff = Math.Max(0, hc_Eff);

            hc_Eff = Math.Max(hcEffMin, hc_Eff);

            // Math.Max passes NaN through, so a NaN input reaches this check and throws.
            if(hc_Eff < 0 || double.IsNaN(hc_Eff)) throw new ArgumentException($"hc,eff is out of range - {hc_Eff}"); 

        }
        public double h { get; }
        public double d { get; }
        public double x { get; }
        public double b { get; }
        public double hcEffMin { get; }
        public double hc_Eff { get; }
    }
}
