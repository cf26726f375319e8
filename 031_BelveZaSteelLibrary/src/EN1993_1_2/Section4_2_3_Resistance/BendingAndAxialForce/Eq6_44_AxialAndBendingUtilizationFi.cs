/*
 * Computes the fire-case interaction utilization as the sum of three ratios: axial, major-axis and
 * minor-axis. Each ratio divides an action by a reduced resistance W·ky_theta·fy/γM,fi, and
 * matching LaTeX is built for the same expression. All inputs are stored, and the utilization and
 * its display string are evaluated once in the constructor; nothing changes afterwards.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section3_MaterialProperties;
using BelveZa.Steel.Library.Helpers;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce
{
    /// <summary>
    /// Eq. 6.44
    /// </summary>
    public class Eq6_44_AxialAndBendingUtilizationFi
    {
        /// <summary>
        /// This instance initializer reads the static LaTeX properties declared below. Static
        /// initialization finishes before any instance is built, so those properties are already
        /// set.
        /// </summary>
        public string EquationLatexString { get; } = $"{LatexStringNEd} + {LatexStringMyEd} + {LatexStringMzEd}";
        public string EquationNo { get; } = "Eq. 6.44";
        public double NEd { get; }
        public double MyEd { get; }
        public double MzEd { get; }
        public double eNy { get; }
        public double eNz { get; }
        public double Aeff { get; }
        public double Weff_Y { get; }
        public double Weff_Z { get; }
        public double Fy { get; }
        public double GammaMFi { get; }
        public double Ky_theta { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }
        private static string LatexStringNEd { get; } = "\\frac{N_{Ed}}{\\frac{A_{eff} \\cdot k_{y,\\theta} \\cdot f_y}{\\gamma_{M,fi}}}";
        private static string LatexStringMyEd { get; } = "\\frac{M_{y,Ed} + N_{Ed} \\cdot e_{Ny}}{\\frac{W_{eff,y} \\cdot k_{y,\\theta} \\cdot f_y}{\\gamma_{M,fi}}}";
        private static string LatexStringMzEd { get; } = "\\frac{M_{z,Ed} + N_{Ed} \\cdot e_{Nz}}{\\frac{W_{eff,z} \\cdot k_{y,\\theta} \\cdot f_y}{\\gamma_{M,fi}}}";

        /// <summary>
        /// Nothing is validated here. A zero area, modulus or ky_theta makes a denominator zero,
        /// and the result becomes non-finite.
        /// </summary>
        internal Eq6_44_AxialAndBendingUtilizationFi(double NEd, double MyEd, double MzEd, double eNy, double eNz, double Aeff, double Weff_Y, double Weff_Z, double Fy, double gammaMFi, double ky_theta)
        {
            this.NEd = NEd;
            this.MyEd = MyEd;
            this.MzEd = MzEd;
            this.eNy = eNy;
            this.eNz = eNz;
            this.Aeff = Aeff;
            this.Weff_Y = Weff_Y;
            this.Weff_Z = Weff_Z;
            this.Fy = Fy;
            GammaMFi = gammaMFi;
            Ky_theta = ky_theta;
            Utilization = getUtilization();
            UtilizationString = getUtilizationString();
        }
        public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number>? unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
        private double getUtilization()
        {
            // Absolute values are taken term by term, so opposing signs never cancel. For example,
            // NEd 71000, eNy 0.01 and MyEd −500 give a moment term of 500 + 710. With Aeff 2000,
            // ky_theta 0.5, fy 355 and γM,fi 1.0, the axial denominator is 355000, so the axial
            // ratio is 0.2.
            double util = Math.Abs(NEd) / (Aeff * Ky_theta * Fy / GammaMFi) +
                          (Math.Abs(MyEd) + Math.Abs(NEd * eNy)) / (Weff_Y * Ky_theta * Fy / GammaMFi) +
                          (Math.Abs(MzEd) + Math.Abs(NEd * eNz)) / (Weff_Z * Ky_theta * Fy / GammaMFi);
            return util;
        }
        private string getUtilizationString()
        {
            // A NaN result gives an empty string. Any other result is rounded to two decimals and
            // compared with 1.00 in text only; nothing is enforced.
            if (!double.IsNaN(Utilization))
            {
                Double util = Math.Round(Utilization, 2);
                return $"{util} ≤ 1.00";
            }
            else
            {
                return "";
            }
        }
    }
}
