/*
 * Computes a bending check: the utilization ratio of design moment to moment resistance, plus
 * three moment resistances. Each resistance is a section modulus times yield strength divided by
 * the partial factor; the three differ only in which modulus they take (plastic, minimum elastic
 * or minimum effective). Each class works out its result once in its internal constructor and
 * keeps it in get-only properties, so an instance never changes after it is built. Bad input gives
 * NaN rather than an exception. A NaN McRd passed on to the utilization check gives a NaN
 * utilization and an empty utilization string.
 */
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Runtime.CompilerServices;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment
{
    #region EC3
    public class Eq6_12_BendingMomentUtilization
    {
        public string EquationRtfString { get; } = "u = MEd / McRd ≤ 1.00";
        public string EquationLatexString { get; } = @"\frac{M_{Ed}}{M_{c,Rd}}";
        //Latex string for subscript should be fine, e.g. c_Rd. I_{y} for variable name and \gamma_
        public string EquationNo { get; } = "Eq. 6.12";
        /// <summary>
        /// The order here matters. MEd and McRd must be set first, because getUtilization reads
        /// them. Utilization must then be set before getUtilizationString, which reads it.
        /// </summary>
        internal Eq6_12_BendingMomentUtilization(double mEd, double mcRd)
        {
            MEd = mEd;
            McRd = mcRd;
            Utilization = getUtilization();
            UtilizationString = getUtilizationString();

        }
        public double MEd { get; }
        public double McRd { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            // The result is the fixed LaTeX fraction followed by the helper's formatting of
            // Utilization. The converter is optional, defaults to null and is handed on as given.
            return EquationLatexString + " = " + Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
        #region Steel design resistance
        private double getUtilization()
        {
            // The resistance must be a positive number. NaN, zero and negative values all return
            // NaN, so a zero McRd never yields infinity.
            if (!double.IsNaN(McRd) && McRd > 0)
            {
                // The absolute value treats negative and positive moments alike: MEd = -150 with
                // McRd = 300 gives 0.5.
                double utilization = Math.Abs(MEd) / McRd;
                return utilization;
            }
            else { return double.NaN; }
        }
        private string getUtilizationString()
        {
            if (!double.IsNaN(Utilization))
            {
                // Rounds to two decimals: 0.8567 becomes the string "0.86 ≤ 1.00". double.ToString
                // uses the current culture, so the decimal separator can differ between machines.
                double value = Math.Round(Utilization, 2);
                return (value.ToString() + " ≤ 1.00");
            }
            else
            {
                // An empty string marks an undefined utilization.
                return "";
            }
        }
        #endregion
    }
    /// <summary>
    /// Design moment resistance assuming no fastener holes
    /// Class 1 or 2 cross-sections
    /// </summary>
    public class Eq6_13_McRd: IEq_McRd
    {
        public string EquationRtfString { get; } = "McRd = Wpl * fy / γM0";
        public string EquationLatexString { get; } = @"M_{c,Rd} = \frac{W_{pl} \cdot f_y}{\gamma_{M0}}";
        //Latex string for subscript should be fine, e.g. c_Rd. I_{y} for variable name and \gamma_
        public string EquationNo { get; } = "Eq. 6.13";
        /// <summary>
        /// McRd is computed at the end from the stored inputs, so Fy, GammaM0 and Wpl must be
        /// assigned before the call.
        /// </summary>
        internal Eq6_13_McRd(double fy, double gammaM0, double Wpl)
        {
            Fy = fy;
            GammaM0 = gammaM0;
            this.Wpl = Wpl;
            McRd = Eq6_13();
        }
        public double Fy { get; }
        public double GammaM0 { get; }
        public double Wpl { get; }
        public double McRd { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
        {
            // Unlike the utilization method, this one takes a converter with no default. McRd,
            // including NaN, goes to it as computed.
            return EquationLatexString + " = " + unitConverter.GetDisplayString(McRd, true);
        }
        #region Steel design resistance
        private double Eq6_13()
        {
            // Only the modulus is checked: a zero or negative Wpl gives NaN, while Fy and GammaM0
            // are used as given. With Wpl = 1000, Fy = 355 and GammaM0 = 1.0 the result is 355000,
            // in the units of the inputs.
            if (Wpl > 0)
            {
                double mcRd = Wpl * Fy / GammaM0;
                return mcRd;
            }
            else return double.NaN;
        }
        #endregion
    }
    /// <summary>
    /// Design moment resistance assuming no fastener holes and no limitation
    /// due to lateral buckling.
    /// Class 3 cross-sections
    /// </summary>
    public class Eq6_14_McRd : IEq_McRd
    {
        public string EquationRtfString { get; } = "McRd = Wel,min * fy / γM0";
        public string EquationLatexString { get; } = @"M_{c,Rd} = \frac{W_{el,min} \cdot f_y}{\gamma_{M0}}";
        //Latex string for subscript should be fine, e.g. c_Rd. I_{y} for variable name and \gamma_
        public string EquationNo { get; } = "Eq. 6.14";
        internal Eq6_14_McRd(double fy, double gammaM0, double Welmin)
        {
            Fy = fy;
            GammaM0 = gammaM0;
            this.Welmin = Welmin;
            McRd = Eq6_14();
        }
        public double Fy { get; }
        public double GammaM0 { get; }
        public double Welmin { get; }
        public double McRd { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(McRd, true);
        }
        #region Steel design resistance
        private double Eq6_14()
        {
            // Uses the same guard and formula as Eq6_13, with the minimum elastic modulus in place
            // of the plastic one.
            if (Welmin > 0)
            {
                double mcRd = Welmin * Fy / GammaM0;
                return mcRd;
            }
            else return double.NaN;
        }
        #endregion
    }
    /// <summary>
    /// Design moment resistance assuming no fastener holes and no limitation
    /// due to lateral buckling.
    /// Class 4 cross-sections
    /// </summary>
    public class Eq6_15_McRd : IEq_McRd
    {
        public string EquationRtfString { get; } = "McRd = Weff,min * fy / γM0";
        public string EquationLatexString { get; } = @"M_{c,Rd} = \frac{W_{eff,min} \cdot f_y}{\gamma_{M0}}";
        //Latex string for subscript should be fine, e.g. c_Rd. I_{y} for variable name and \gamma_
        public string EquationNo { get; } = "Eq. 6.15";
        internal Eq6_15_McRd(double fy, double gammaM0, double Weffmin)
        {
            Fy = fy;
            GammaM0 = gammaM0;
            this.Weffmin = Weffmin;
            McRd = Eq6_15();
        }
        public double Fy { get; }
        public double GammaM0 { get; }
        public double Weffmin { get; }
        public double McRd { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(McRd, true);
        }
        #region Steel design resistance
        private double Eq6_15()
        {
            // Uses the same guard and formula again, with the minimum effective modulus.
            if (Weffmin > 0)
            {
                double mcRd = Weffmin * Fy / GammaM0;
                return mcRd;
            }
            else return double.NaN;
        }
        #endregion
    }
    #endregion
}
