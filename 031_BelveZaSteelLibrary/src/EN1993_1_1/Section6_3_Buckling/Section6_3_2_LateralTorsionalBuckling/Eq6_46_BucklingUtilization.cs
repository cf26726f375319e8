/*
 * Computes the buckling utilization |NEd| / NbRd once, in the constructor, along with a rounded
 * text form. A resistance that is NaN or not positive gives a NaN utilization and an empty string.
 * An internal setter can replace the LaTeX label without changing the stored results.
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
    public class Eq6_46_BucklingUtilization
    {
        public string EquationRtfString { get; } = "u = NEd / NbRd ≤ 1.00";
        public string EquationLatexString { get; private set; } = @"\frac{N_{Ed}}{N_{b,Rd}}";
        public string EquationNo { get; } = "Eq. 6.46";

        internal Eq6_46_BucklingUtilization(double NEd, double NbRd)
        {
            this.NEd = NEd;
            this.NbRd = NbRd;

            this.Utilization = GetUtilization();
            // This must run after Utilization is set, because GetUtilizationString reads it.
            this.UtilizationString = GetUtilizationString();
        }
        public double NEd { get; }
        public double NbRd { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            // The number is formatted by DisplayStringHelpers, not by UtilizationString, so the
            // two may differ.
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        internal void SetEquationLatexString(string equationLatexString)
        {
            EquationLatexString = equationLatexString;
        }

        #region Private methods
        double GetUtilization()
        {
            if (!Double.IsNaN(NbRd) && NbRd > 0)
            {
                // The absolute value makes the sign of NEd irrelevant. For example, NEd = −300e3
                // and NbRd = 600e3 give 0.5.
                double utilization = Math.Abs(NEd) / NbRd;
                return utilization;
            }

            else return Double.NaN;
        }

        string GetUtilizationString()
        {
            if (!Double.IsNaN(Utilization))
            {
                // Rounding drops trailing zeros, so 0.5 is shown as "0.5 ≤ 1.00", not "0.50"; the
                // decimal separator follows the current culture.
                double utilizationString = Math.Round(Utilization, 2);
                return $"{utilizationString} ≤ 1.00";
            }

            else return "";
        }
        #endregion
    }
}
