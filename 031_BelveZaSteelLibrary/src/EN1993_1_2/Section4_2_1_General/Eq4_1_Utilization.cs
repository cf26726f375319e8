/*
 * Evaluates the ratio of a design effect to a design resistance and formats it two ways: as a
 * rounded value and as a LaTeX fraction whose labels the caller may override. All results are
 * computed once in the constructor.
 */
using System;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Steel.Library.Helpers;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General
{
    /// <summary>
    /// Eq. 4.1
    /// </summary>  
    public class Eq4_1_Utilization
    {
        public string EquationRtfString { get; } = "u = Efid / Rfid ≤ 1.00";
        public string EquationNo { get; } = "Eq. 4.1";
        public double Efid { get; }
        public double Rfid { get; }
        public string UtilizationString { get; }

        public string EquationLatexString { get; }

        internal Eq4_1_Utilization(double Efid, double Rfid, string EfidString = "E_{ fi,d}", string RfidString = "R_{ fi,d}")
        {
            this.Efid = Efid;
            this.Rfid = Rfid;
            EquationLatexString = "\\frac{" + EfidString + "}{" + RfidString + "}";
            // Utilization must be set before UtilizationString, because getUtilizationString reads
            // it.
            Utilization = getUtilization();
            UtilizationString = getUtilizationString();
        }

        public double Utilization { get; }

        private double getUtilization()
        {
            // The sign of the effect is dropped: Efid −120 with Rfid 150 gives 0.8. A NaN input or
            // a resistance of zero or less yields NaN and skips the division.
            if(!double.IsNaN(Rfid) && Rfid > 0 && !double.IsNaN(Efid))
            {
                double Util = Math.Abs(Efid) / Rfid;
                return Util;
            }
            else return double.NaN;
        }

        public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        { 
            return  EquationLatexString  + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter); 
        }

        private string getUtilizationString()
        {
            if (!double.IsNaN(Utilization))
            {
                Double util = Math.Round(Utilization, 2);
                return $"{util} ≤ 1.00";
            }
            else
            {
                // A NaN utilization gives an empty string instead of a comparison.
                return "";
            }
        }
    }
}
