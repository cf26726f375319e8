/*
 * Computes a shear utilization as the magnitude of the design shear divided by the shear
 * resistance, and formats it for display. The constructor fills both results once, so the object
 * does not change after creation.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear
{
    public class Eq6_17_ShearUtilization
    {
        public string EquationRtfString { get; } = "u = VEd / VcRd ≤ 1.00";
        public string EquationLatexString { get; } = "\\frac{V_{Ed}}{V_{c,Rd}}";
        public string EquationNo { get; } = "Eq. 6.17";
        internal Eq6_17_ShearUtilization(double vEd, double vcRd)
        {
            VEd = vEd;
            VcRd = vcRd;
            // Utilization must be set before UtilizationString, because the string is built from
            // it.
            Utilization = getUtilization();
            UtilizationString = getUtilizationString();
        }
        public double VEd { get; }
        public double VcRd { get; }

        /// <summary>
        /// Get Checked Utilization from 0.0 -1.00
        /// </summary>
        /// <returns></returns>
        public double Utilization { get; }
        public string UtilizationString { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
        private double getUtilization()
        {
            // A NaN, zero or negative resistance gives NaN instead of a division result. Math.Abs
            // makes the sign of VEd irrelevant, so VEd = -150 and VcRd = 300 both give 0.5.
            if (!double.IsNaN(VcRd) && VcRd > 0)
            {
                double u1 = Math.Abs(VEd) / VcRd;
                return u1;
            }
            else
            {
                return double.NaN;
            }
        }
        private string getUtilizationString()
        {
            // A NaN utilization yields an empty string. Otherwise the value is rounded to two
            // decimals, so 0.5 displays as "0.5 ≤ 1.00".
            if (!double.IsNaN(Utilization))
            {
                double u = Math.Round(Utilization, 2);
                return $"{u} ≤ 1.00";
            }
            else
            {
                return "";
            }
        }
    }
}
