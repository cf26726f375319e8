/*
 * Computes the fire-situation buckling resistance N_b,fi,θ,Rd = χ_fi · k_y,θ · A · f_y / γ_M,fi.
 * The result is fixed once in the constructor, so every property is read-only afterwards. Inputs
 * are stored, then checked, then Calculate runs. GetEquationLatexStringWithResults appends that
 * stored result, formatted by the caller's converter.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling
{
    public class Eq4_5_BucklingResistance : IEq4_5_BucklingResistance
    {
        public string EquationLatexString { get; } = @"N_{b,fi,\theta,Rd} = \chi_{fi} \cdot k_{y,\theta} \cdot A \frac{f_y}{\gamma_{M,fi}}";
        public string EquationNo { get; } = "Eq. 4.5";

        /// <summary>
        /// Values are assigned before they are validated, so each exception message shows the
        /// stored value. f_y, A, χ_fi and γ_M,fi must be positive and not NaN. k_y,θ may be zero,
        /// which yields zero resistance.
        /// </summary>
        internal Eq4_5_BucklingResistance(double fy, double A, double chi_fi, double gammeMFi, double ky_Theta)
        {
            Fy = fy;
            this.A = A;
            Chi_fi = chi_fi;
            GammeMFi = gammeMFi;
            this.ky_Theta = ky_Theta;

            if (Fy <= 0d || double.IsNaN(Fy)) throw new System.ArgumentException($"Fy value out of range - {Fy}");
            if (this.A <= 0d || double.IsNaN(this.A)) throw new System.ArgumentException($"A value out of range - {this.A}");
            if (Chi_fi <= 0d || double.IsNaN(Chi_fi)) throw new System.ArgumentException($"Chi_fi value out of range - {Chi_fi}");
            if (GammeMFi <= 0d || double.IsNaN(GammeMFi)) throw new System.ArgumentException($"GammeMFi value out of range - {GammeMFi}");
            if (this.ky_Theta < 0d || double.IsNaN(this.ky_Theta)) throw new System.ArgumentException($"ky_Theta value out of range - {this.ky_Theta}");

            Calculate();
        }

        #region properties

        public double Fy { get; }

        public double A { get; }

        public double Chi_fi { get; }

        public double GammeMFi { get; }

        public double ky_Theta { get; }

        public double NbfiRd { get; private set; }
        #endregion properties

        #region methods

        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(NbfiRd);
        }

        private void Calculate()
        {
            // Because the checks keep the divisor positive, the result is finite and non-negative.
            // Example: 0.625 · 0.6 · 0.01 · 355e6 / 1.0 = 1,331,250.
            NbfiRd = Chi_fi * ky_Theta * A * Fy / GammeMFi;
        }

        #endregion methods

    }
}
