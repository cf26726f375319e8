/*
 * Computes the fire-situation compression resistance N_fi,θ,Rd = k_y,θ · A · f_y / γ_M,fi, with no
 * buckling reduction. Inputs are validated and the result is fixed in the constructor.
 * GetEquationLatexStringWithResults joins the formula with the converter's display of that result.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression
{
    public class Eq4_5_CompressionResistance : IEq4_5_CompressionResistance
    {
        public string EquationLatexString { get; } = @"N_{fi,\theta,Rd} = k_{y,\theta} \cdot A \frac{f_y}{\gamma_{M,fi}}";
        public string EquationNo { get; } = "Eq. 4.5";

        /// <summary>
        /// Each input is stored and then checked; a bad one throws ArgumentException carrying its
        /// value. k_y,θ may be zero, which gives zero resistance, but the other three must be
        /// positive.
        /// </summary>
        internal Eq4_5_CompressionResistance(double fy, double A, double gammeMFi, double ky_Theta)
        {
            Fy = fy;
            this.A = A;
            GammeMFi = gammeMFi;
            this.ky_Theta = ky_Theta;

            if (Fy <= 0d || double.IsNaN(Fy)) throw new System.ArgumentException($"Fy value out of range - {Fy}");
            if (this.A <= 0d || double.IsNaN(this.A)) throw new System.ArgumentException($"A value out of range - {this.A}");
            if (GammeMFi <= 0d || double.IsNaN(GammeMFi)) throw new System.ArgumentException($"GammeMFi value out of range - {GammeMFi}");
            if (this.ky_Theta < 0d || double.IsNaN(this.ky_Theta)) throw new System.ArgumentException($"ky_Theta value out of range - {this.ky_Theta}");

            Calculate();
        }

        #region properties

        public double Fy { get; }

        public double A { get; }

        public double GammeMFi { get; }

        public double ky_Theta { get; }
        public double NfiRd { get; private set; }
        #endregion properties

        #region methods
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(NfiRd);
        }

        private void Calculate()
        {
            // Example: 0.6 · 0.01 · 355e6 / 1.0 = 2,130,000.
            NfiRd = ky_Theta * A * Fy / GammeMFi;
        }

        #endregion methods

    }
}
