/*
 * Computes fire shear resistance by scaling the normal-temperature shear resistance from
 * Eq6_18_VcRd, built from fy, γM0 and Av, by kyTheta · γM0 / γMfi. All work happens in the
 * constructor. VRd must be set before getEq4_16 reads it, and the result is stored in VfiRd for
 * display.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance
{
    public class Eq4_16_ShearResistance : IEq_ShearResistance
    {
        public string EquationRtfString { get; } = "VfiθRd = kyθ * γM0 / γMfi * VRd";
        public string EquationLatexString { get; } = "V_{fi,\\theta,Rd} = k_{y,\\theta} \\cdot \\frac{\\gamma_{M,0}}{\\gamma_{M,fi}} \\cdot V_{Rd}";

        public string EquationNo { get; } = "Eq. 4.16";

        public Eq4_16_ShearResistance(double fy, double Av, double gammeM0, double gammeMFi, double ky_Theta)
        {
            Fy = fy;
            this.Av = Av;
            GammeM0 = gammeM0;
            GammeMFi = gammeMFi;
            this.ky_Theta = ky_Theta;

            // The nested equation object is kept as a public property, so its own values stay
            // available to callers.
            Eq6_18_VcRd = new Eq6_18_VcRd(Fy, GammeM0, Av);
            this.VRd = Eq6_18_VcRd.VcRd;

            VfiRd = getEq4_16();
        }

        public double Fy { get; }
        public double Av { get; }
        public double GammeM0 { get; }
        public double GammeMFi { get; }
        public double ky_Theta { get; }
        public Eq6_18_VcRd Eq6_18_VcRd { get; }
        public double VfiRd { get; }
        public double VRd { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(VfiRd);
        }

        private double getEq4_16()
        {
            // Invalid or non-positive inputs give NaN rather than an exception; ky_Theta may be
            // zero, which gives zero resistance. For example, ky_Theta 0.6, γM0 1.0, γMfi 1.0 and
            // VRd 500 give 300.
            if (!double.IsNaN(VRd) && VRd > 0 && !double.IsNaN(GammeM0) && GammeM0 > 0 && !double.IsNaN(GammeMFi) && GammeMFi > 0 && !double.IsNaN(ky_Theta) && ky_Theta >= 0)
            {
                return ky_Theta * GammeM0 / GammeMFi * VRd;
            }
            else return double.NaN;
        }
    }
}
