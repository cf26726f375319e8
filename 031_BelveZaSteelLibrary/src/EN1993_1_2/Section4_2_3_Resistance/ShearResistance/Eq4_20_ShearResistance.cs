/*
 * Holds two fire shear-resistance variants. Both start from Eq6_19_VcRd, built from fy, γM0 and
 * the section's S, t and I, and scale its VcRd by a reduction factor times γM0 / γMfi.
 * Eq4_20_ShearResistance uses kyTheta; Eq4_20_ShearResistance_Class4 uses kp02_Theta in its place
 * and otherwise repeats the same steps. In both, the constructor fixes VRd first and then VfiRd,
 * and GetEquationLatexStringWithResults formats VfiRd through the supplied force converter.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance
{
    public class Eq4_20_ShearResistance : IEq_ShearResistance
    {
        public string EquationRtfString { get; } = "VfiθRd = kyθ * γM0 / γMfi * VRd";
        public string EquationLatexString { get; } = "V_{fi,\\theta,Rd} = k_{y,\\theta} \\cdot \\frac{\\gamma_{M,0}}{\\gamma_{M,fi}} \\cdot V_{Rd}";

        public string EquationNo { get; } = "Eq. 4.20";

        public Eq4_20_ShearResistance(double fy, double S, double t, double I, double gammeM0, double gammeMFi, double ky_Theta)
        {
            Fy = fy;
            this.S = S;
            this.t = t;
            this.I = I;
            GammeM0 = gammeM0;
            GammeMFi = gammeMFi;
            this.ky_Theta = ky_Theta;

            // VRd is taken from the nested equation before getEq4_20 runs, since that method reads
            // it.
            Eq6_19_VcRd = new Eq6_19_VcRd(Fy, GammeM0, S, t, I);
            this.VRd = Eq6_19_VcRd.VcRd;

            VfiRd = getEq4_20();
        }

        public double Fy { get; }
        public double S { get; }
        public double t { get; }
        public double I { get; }
        public double GammeM0 { get; }
        public double GammeMFi { get; }
        public double ky_Theta { get; }
        public Eq6_19_VcRd Eq6_19_VcRd { get; }
        public double VfiRd { get; }
        public double VRd { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(VfiRd);
        }

        private double getEq4_20()
        {
            // NaN or non-positive VRd or partial factors give NaN instead of throwing. A zero
            // reduction factor is allowed and yields zero resistance.
            if (!double.IsNaN(VRd) && VRd > 0 && !double.IsNaN(GammeM0) && GammeM0 > 0 && !double.IsNaN(GammeMFi) && GammeMFi > 0 && !double.IsNaN(ky_Theta) && ky_Theta >= 0)
            {
                return ky_Theta * GammeM0 / GammeMFi * VRd;
            }
            else return double.NaN;
        }
    }

    /// <summary>
    /// Differs from the class above only in the reduction factor and its text strings, so the two
    /// formulas and guards match line for line.
    /// </summary>
    public class Eq4_20_ShearResistance_Class4 : IEq_ShearResistance
    {
        public string EquationRtfString { get; } = "VfiθRd = kp02θ * γM0 / γMfi * VRd";
        public string EquationLatexString { get; } = "V_{fi,\\theta,Rd} = k_{p0.2,\\theta} \\cdot \\frac{\\gamma_{M,0}}{\\gamma_{M,fi}} \\cdot V_{Rd}";

        public string EquationNo { get; } = "Eq. 4.20";

        public Eq4_20_ShearResistance_Class4(double fy, double S, double t, double I, double gammeM0, double gammeMFi, double kp02_Theta)
        {
            Fy = fy;
            this.S = S;
            this.t = t;
            this.I = I;
            GammeM0 = gammeM0;
            GammeMFi = gammeMFi;
            this.kp02_Theta = kp02_Theta;

            // The nested VcRd is computed exactly as in the class above; only the scaling factor
            // changes.
            Eq6_19_VcRd = new Eq6_19_VcRd(Fy, GammeM0, S, t, I);
            this.VRd = Eq6_19_VcRd.VcRd;

            VfiRd = getEq4_20();
        }

        public double Fy { get; }
        public double S { get; }
        public double t { get; }
        public double I { get; }
        public double GammeM0 { get; }
        public double GammeMFi { get; }
        public double kp02_Theta { get; }
        public Eq6_19_VcRd Eq6_19_VcRd { get; }
        public double VfiRd { get; }
        public double VRd { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(VfiRd);
        }

        private double getEq4_20()
        {
            // For example, kp02_Theta 0.5, γM0 1.0, γMfi 1.0 and VRd 400 give 200.
            if (!double.IsNaN(VRd) && VRd > 0 && !double.IsNaN(GammeM0) && GammeM0 > 0 && !double.IsNaN(GammeMFi) && GammeMFi > 0 && !double.IsNaN(kp02_Theta) && kp02_Theta >= 0)
            {
                return kp02_Theta * GammeM0 / GammeMFi * VRd;
            }
            else return double.NaN;
        }
    }
}
