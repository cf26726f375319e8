/*
 * Computes the bending utilization |MEd| / MbRd and its text once, in the constructor. It returns
 * NaN and an empty string when MbRd is NaN or not positive. Unlike the axial version, its LaTeX
 * label cannot be replaced.
 */
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Reflection.Metadata;
using System.Text.Json.Serialization;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling
{
    public class Eq6_54_LTBucklingUtilization
    {
        public string EquationRtfString { get; } = "u = MEd / MbRd ≤ 1.00";
        public string EquationLatexString { get; } = @"\frac{M_{Ed}}{M_{b,Rd}}";
        public string EquationNo { get; } = "Eq. 6.54";

        internal Eq6_54_LTBucklingUtilization(double mEd, double mbRd)
        {
            this.MEd = mEd;
            this.MbRd = mbRd;

            // The order matters, because getUtilizationString reads Utilization.
            this.Utilization = getUtilization();
            this.UtilizationString = getUtilizationString();
        }
        public double MEd { get; }
        public double MbRd { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
        #region Private methods
        double getUtilization()
        {
            // MEd = 120e3 and MbRd = 150e3 give 0.8. An MbRd of 0 or below never divides, so it
            // yields NaN instead of infinity.
            if (!Double.IsNaN(MbRd) && MbRd > 0)
            {
                double utilization = Math.Abs(MEd) / MbRd;
                return utilization;
            }

            else return Double.NaN;
        }
        string getUtilizationString()
        {
            if (!Double.IsNaN(Utilization))
            {
                double utilizationString = Math.Round(Utilization, 2);
                // Math.Round to two places yields "0.8 ≤ 1.00" for the example above.
                return $"{utilizationString} ≤ 1.00";
            }

            else return "";
        }
        #endregion
    }
}
