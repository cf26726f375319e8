/*
 * Provides two shear resistance calculators behind IEq_VcRd. Eq6_18_VcRd gives the plastic
 * resistance from a shear area, and Eq6_19_VcRd gives an elastic resistance at one point from
 * I·t/S. Each computes VcRd once in its constructor and exposes its inputs and LaTeX text for
 * reporting.
 */
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear
{
    public class Eq6_18_VcRd :IEq_VcRd
    {
        public string EquationRtfString { get; } = "VplRd = Av * (fy / √3) / γM0";
        public string EquationLatexString { get; } = "V_{pl,Rd} = \\frac{A_{v} \\cdot (f_y / \\sqrt{3})}{\\gamma_{M0}}";
        public string EquationNo { get; } = "Eq. 6.18";
        internal Eq6_18_VcRd(double fy, double gammaM0, double Av)
        {
            Fy = fy;
            GammaM0 = gammaM0;
            this.Av = Av;
            VcRd = Eq6_18();
        }
        public double Fy { get; }
        public double GammaM0 { get; }
        public double Av { get; }
        /// <summary>
        /// Plastic Shear Resistance --  Nominal Shear Resistance
        /// </summary>
        public double VcRd { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(VcRd);
        }
        private double Eq6_18()
        {
            // Only Av is checked here, and a zero or negative area gives NaN. Example: Av = 1000,
            // fy = 355 and γM0 = 1.0 give 1000 · 204.96 ≈ 204960, in the unit system of the
            // inputs.
            if (Av > 0)
            {
                double vplRd1 = Av * (Fy / Math.Sqrt(3)) / GammaM0;
                return vplRd1;
            }
            else return double.NaN;
        }
    }

    public class Eq6_19_VcRd : IEq_VcRd
    {
        public string EquationRtfString { get; } = "VcRd = Iy * t / S * (fy / √3) / γM0";
        public string EquationLatexString { get; } = "V_{c,Rd} = \\frac{I \\cdot t}{S} \\cdot \\frac{(f_y / \\sqrt{3})}{\\gamma_{M0}}";
        public string EquationNo { get; } = "Eq. 6.19";
        internal Eq6_19_VcRd(double fy, double gammaM0, double S, double t, double I)
        {
            Fy = fy;
            GammaM0 = gammaM0;
            // S is stored as its absolute value, so the sign of the first moment of area at a
            // point does not change the result.
            this.S = Math.Abs(S);
            this.I = I;
            this.t = t;
            VcRd = Eq6_19();
        }
        public double Fy { get; }
        public double GammaM0 { get; }
        public double S { get; }
        public double I { get; }
        public double t { get; }
        public double VcRd { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(VcRd);
        }
        private double Eq6_19()
        {
            if (S > 0 && I > 0 && t > 0)
            {
                double vplRd1 = I * t / S * (Fy / Math.Sqrt(3)) / GammaM0;
                return vplRd1;
            }
            else if(S == 0 && I > 0 && t > 0 )
            {
                return double.PositiveInfinity;
            }
            else return double.NaN;
        }
    }


}
