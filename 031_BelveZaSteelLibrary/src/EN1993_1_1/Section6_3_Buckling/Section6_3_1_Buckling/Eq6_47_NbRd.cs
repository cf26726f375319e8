/*
 * Computes one buckling resistance as χ · A · fy / γM1 and keeps the formula as plain text and
 * LaTeX for report output. The internal constructor stores the four inputs, rejects any that are
 * zero, negative or NaN, and only then evaluates NbRd once. After construction only the LaTeX
 * string can change.
 */
using System;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling
{
    public class Eq6_47_NbRd : IEq_NbRd
    {
        public string EquationRtfString { get; } = "NbRd = χ * A * fy / γM1";
        public string EquationLatexString { get; private set; }  = @"N_{b,Rd} = \frac{\chi \cdot A \cdot f_y}{\gamma_{M1}}";
        public string EquationNo { get; } = "Eq. 6.47";

        #region Constructors
        internal Eq6_47_NbRd(double chi, double A, double fy, double gammaM1)
        {
            this.Chi = chi;
            this.A = A;
            this.Fy = fy;
            this.GammaM1 = gammaM1;
            // Inputs are stored before they are checked so each message shows the rejected value.
            // Infinity still passes, because it is neither ≤ 0 nor NaN.
            if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM1 <= 0 || double.IsNaN(GammaM1)) throw new ArgumentException($"γM1 value out of range - {GammaM1}");

            if (this.A <= 0 || double.IsNaN(this.A)) throw new ArgumentException($"A value out of range - {this.A}");
            if (Chi <= 0 || double.IsNaN(Chi)) throw new ArgumentException($"Chi value out of range - {Chi}");

            // Runs only after all four checks pass. Example: χ = 0.8, A = 5000, fy = 355, γM1 =
            // 1.0 gives 0.8 · 5000 · 355 / 1.0 = 1 420 000.
            this.NbRd = Eq6_47();
        }

        #endregion

        #region Properties

        public double Chi { get; }
        public double Fy { get; }
        public double GammaM1 { get; }
        public double A { get; }
        public double NbRd { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Appends NbRd, formatted by the caller's force converter, to the current LaTeX string, so
        /// a replacement set through SetEquationLatexString appears here.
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
            // Only the display text changes; NbRd keeps the value computed in the constructor.
            EquationLatexString = equationLatexString;
        }

        #endregion

        #region Calculation methods
        double Eq6_47()
        {
            var NbRd = Chi * A * Fy / GammaM1;
            return NbRd;
        }
        #endregion
    }
}
