/*
 * Computes the buckling resistance as χ · Aeff · fy / γM1, the same way as Eq6_47_NbRd but with
 * the effective area in place of the gross area. The internal constructor validates χ, Aeff, fy
 * and γM1 as strictly positive and not NaN, then computes NbRd once. The stored formula strings
 * feed report output, and only the LaTeX one can be replaced later.
 */
using System;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling
{
    public class Eq6_48_NbRd : IEq_NbRd
    {
        public string EquationRtfString { get; } = "NbRd = χ * Aeff * fy / γM1";
        public string EquationLatexString { get; private set; } = @"N_{b,Rd} = \frac{\chi \cdot A_{eff} \cdot f_y}{\gamma_{M1}}";
        public string EquationNo { get; } = "Eq. 6.48";

        #region Constructors
        internal Eq6_48_NbRd(double chi, double Aeff, double fy, double gammaM1)
        {
            this.Chi = chi;
            this.Aeff = Aeff;
            this.Fy = fy;
            this.GammaM1 = gammaM1;
            // Each check reads the value already stored, so the exception text carries exactly
            // what was rejected; zero counts as out of range, like a negative value.
            if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM1 <= 0 || double.IsNaN(GammaM1)) throw new ArgumentException($"γM1 value out of range - {GammaM1}");


            if (this.Aeff <= 0 || double.IsNaN(this.Aeff)) throw new ArgumentException($"Aeff value out of range - {this.Aeff}");
            if (Chi <= 0 || double.IsNaN(Chi)) throw new ArgumentException($"Chi value out of range - {Chi}");

            // Example: χ = 0.6, Aeff = 4000, fy = 355, γM1 = 1.1 gives 0.6 · 4000 · 355 / 1.1 ≈
            // 774 545.
            this.NbRd = Eq6_48();
        }

        #endregion

        #region Properties

        public double Chi { get; }
        public double Fy { get; }
        public double GammaM1 { get; }
        public double Aeff { get; }
        public double NbRd { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Uses whatever EquationLatexString holds at call time, followed by NbRd in the
        /// converter's display form.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return $"{this.EquationLatexString} = {unitConverter.GetDisplayString(this.NbRd, true)}";
        }

        /// <summary>
        /// This method is used to set the latex string when "C_{y,LT}" is added
        /// </summary>
        public void SetEquationLatexString(string equationLatexString)
        {
            // The numeric result is not recomputed; callers must keep the new text consistent with
            // NbRd themselves.
            EquationLatexString = equationLatexString;
        }

        #endregion

        #region Calculation methods
        double Eq6_48()
        {
            var NbRd = Chi * Aeff * Fy / GammaM1;
            return NbRd;
        }
        #endregion
    }
}
