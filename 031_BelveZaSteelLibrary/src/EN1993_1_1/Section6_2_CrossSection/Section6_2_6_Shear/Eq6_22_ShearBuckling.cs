/*
 * Decides whether a web is slender enough for shear buckling to need checking, by comparing hw/tw
 * with 72·ε/η. ε and fy come from the material at the web thickness, and η comes from a Section5_1
 * built on the same material. All results are computed in the constructor, and both ratios must
 * exist before the comment text is derived from them.
 */
using BelveZa.Steel.Library.EN1993_1_5;
using BelveZa.Steel.Material.Library.Models;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear
{
    public class Eq6_22_ShearBuckling
    {
        public string EquationRtfString { get; } = "hw / tw > 72 * ε / η";
        public string EquationLatexString { get; } = "\\frac{h_w}{t_w} > 72 \\cdot \\frac{\\epsilon}{\\eta}";
        public string EquationNo { get; } = "Eq. 6.22";
        internal Eq6_22_ShearBuckling(double hw, double tw, SteelMaterial material) 
        {
            Material = material;
            this.hw = hw;
            this.tw = tw;
            Fy = material.GetFy(tw);
            Epsilon = material.GetEpsilon(tw);
            Section5_1 = new EN1993_1_5.Section5_1(material);
            eta = Section5_1.eta;
            hwtwRatio = Eq6_22hwtwRatio();
            epsilonRatio = Eq6_22epsilonRatio();
            Comment = GetComment();
        }
        public SteelMaterial Material { get; }
        public double Fy { get; }
        public double Epsilon { get; }
        public double hw { get; }
        public double tw { get; }
        public double eta { get; }
        public double hwtwRatio { get; }
        public double epsilonRatio { get; }
        public string Comment { get; }
        public Section5_1 Section5_1 { get; }
        public string GetEquationLatexStringWithResults()
        {
            // Both ratios are printed with two decimals, and the ">" sign appears even when the
            // inequality does not hold.
            return EquationLatexString + " \\Rightarrow " + hwtwRatio.ToString("N2") + " > " + epsilonRatio.ToString("N2");
        }
        public bool ShouldShearBucklingBeChecked()
        {
            // A NaN ratio makes the comparison false, so missing data reports that no check is
            // needed here. GetComment reports "Not Checked" for the same case.
            if (hwtwRatio > epsilonRatio)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private double Eq6_22hwtwRatio()
        {
            // Non-positive dimensions give NaN. Example: hw = 500 and tw = 8 give 62.5.
            if (tw > 0 && hw > 0)
            {
                double ratio = hw / tw;
                return ratio;
            }
            else return double.NaN;
        }
        private double Eq6_22epsilonRatio()
        {
            if (Epsilon > 0 && eta > 0)
            {
                // Example: ε = 0.81 and η = 1.2 give 72 · 0.81 / 1.2 = 48.6, so with a web ratio
                // of 62.5 shear buckling should be checked.
                double ratio = 72 * Epsilon / eta;
                return ratio;
            }
            else return double.NaN;
        }
        private string GetComment()
        {
            if (hwtwRatio >0 && epsilonRatio > 0)
            {
                if (hwtwRatio > epsilonRatio)
                {
                    return "Shear buckling should be checked acc. EN1993-1-5";
                }
                else
                {
                    return "Shear buckling capacity check acc. EN1993-1-5 is not needed";
                }
            }
            else
            {
                return "Not Checked";
            }
        }
    }
}
