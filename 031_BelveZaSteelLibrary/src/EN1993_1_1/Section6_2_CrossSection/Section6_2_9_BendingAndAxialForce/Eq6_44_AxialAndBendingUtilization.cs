/*
 * Evaluates Eq. 6.44 for axial force with biaxial bending as the sum of an axial ratio and two
 * bending ratios. These are built from the effective area, the effective section moduli and the
 * eccentricity moments. The constructor stores all inputs and computes the utilization and its
 * display text. The instance can also be flagged as a stability check, which changes only the
 * displayed partial factor.
 */
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    public class Eq6_44_AxialAndBendingUtilization
    {
        /// <summary>
        /// The static LaTeX parts are initialized before any instance exists, so this instance
        /// initializer can interpolate them even though they are declared further down.
        /// </summary>
        public string EquationLatexString { get; } = $"{LatexStringNEd} + {LatexStringMyEd} + {LatexStringMzEd}";
        public string EquationNo { get; } = "Eq. 6.44";

        internal Eq6_44_AxialAndBendingUtilization(double NEd, double MyEd, double MzEd, double eNy, double eNz, double Aeff, double Weff_Y, double Weff_Z, double Fy, double gammaM0, bool isUsedAsStabilityCheck = false)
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
            GammaM0 = gammaM0;
            IsUsedAsStabilityCheck = isUsedAsStabilityCheck;

            Utilization = getUtilization();
            UtilizationString = getUtilizationString();
        }

        public double NEd { get; }
        public double MyEd { get; }
        public double MzEd { get; }
        public double eNy { get; }
        public double eNz { get; }
        public double Aeff { get; }
        public double Weff_Y { get; }
        public double Weff_Z { get; }
        public double Fy { get; }
        public double GammaM0 { get; }
        public bool IsUsedAsStabilityCheck { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            string latexString = EquationLatexString;

            // Only the text changes: every "M0" becomes "M1", turning each γ_{M0} into γ_{M1}. The
            // numeric result still uses whatever gammaM0 was passed.
            if (IsUsedAsStabilityCheck) latexString = latexString.Replace("M0", "M1");

            return latexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }


        private double getUtilization()
        {
            // Every term uses magnitudes, so the eccentricity moments NEd·eNy and NEd·eNz always
            // add to the bending moments whatever their sign. Example: NEd = −200 and eNy = 0.01
            // add 2 to |MyEd|. No term guards against a zero effective property or γM0.
            double u = Math.Abs(NEd) / (Aeff * Fy / GammaM0) +
                       (Math.Abs(MyEd) + Math.Abs(NEd * eNy)) / (Weff_Y * Fy / GammaM0) +
                       (Math.Abs(MzEd) + Math.Abs(NEd * eNz)) / (Weff_Z * Fy / GammaM0);
            return u;
        }
        /// <summary>
        /// A NaN result yields an empty string; otherwise the value is rounded to two decimals.
        /// </summary>
        private string getUtilizationString()
        {
            if (!double.IsNaN(Utilization))
            {
                double roundedU = Math.Round(Utilization, 2);
                return $"{roundedU} ≤ 1.00";
            }
            else
            {
                return "";
            }
        }

        private static string LatexStringNEd { get; }= @"\frac{N_{Ed}}{\frac{A_{eff} \cdot f_y}{\gamma_{M0}}}";
        private static string LatexStringMyEd { get; } = @"\frac{M_{y,Ed} + N_{Ed} \cdot e_{Ny}}{\frac{W_{eff,y} \cdot f_y}{\gamma_{M0}}}";
        private static string LatexStringMzEd { get; } = @"\frac{M_{z,Ed} + N_{Ed} \cdot e_{Nz}}{\frac{W_{eff,z} \cdot f_y}{\gamma_{M0}}}";
    }
}
