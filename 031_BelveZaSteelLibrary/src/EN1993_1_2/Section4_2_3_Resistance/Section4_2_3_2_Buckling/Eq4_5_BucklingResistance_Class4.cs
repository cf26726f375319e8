/*
 * Performs the same validated constructor-time calculation as the gross-section buckling
 * resistance, using the effective area A_eff and the factor k_p0.2,θ: N_b,fi,θ,Rd = χ_fi ·
 * k_p0.2,θ · A_eff · f_y / γ_M,fi. Both classes implement IEq4_5_BucklingResistance, so a caller
 * can hold either one. The result is computed once and only read afterwards.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling
{
    public class Eq4_5_BucklingResistance_Class4 : IEq4_5_BucklingResistance
    {
        public string EquationLatexString { get; } = @"N_{b,fi,\theta,Rd} = \chi_{fi} \cdot k_{p0.2,\theta} \cdot A_{eff} \frac{f_y}{\gamma_{M,fi}}";
        public string EquationNo { get; } = "Eq. 4.5";

        /// <summary>
        /// Values are stored first and checked afterwards; a bad value throws ArgumentException
        /// naming it. Every input except k_p0.2,θ must be strictly positive. A k_p0.2,θ of zero
        /// passes and gives zero resistance.
        /// </summary>
        internal Eq4_5_BucklingResistance_Class4(double fy, double Aeff, double chi_fi, double gammeMFi, double kp02_Theta)
        {
            Fy = fy;
            this.Aeff = Aeff;
            Chi_fi = chi_fi;
            GammeMFi = gammeMFi;
            this.kp02_Theta = kp02_Theta;

            if (Fy <= 0d || double.IsNaN(Fy)) throw new System.ArgumentException($"Fy value out of range - {Fy}");
            if (this.Aeff <= 0d || double.IsNaN(this.Aeff)) throw new System.ArgumentException($"Aeff value out of range - {this.Aeff}");
            if (Chi_fi <= 0d || double.IsNaN(Chi_fi)) throw new System.ArgumentException($"Chi_fi value out of range - {Chi_fi}");
            if (GammeMFi <= 0d || double.IsNaN(GammeMFi)) throw new System.ArgumentException($"GammeMFi value out of range - {GammeMFi}");
            if (this.kp02_Theta < 0d || double.IsNaN(this.kp02_Theta)) throw new System.ArgumentException($"kp02_Theta value out of range - {this.kp02_Theta}");

            Calculate();
        }

        #region properties

        public double Fy { get; }

        public double Aeff { get; }

        public double Chi_fi { get; }

        public double GammeMFi { get; }

        public double kp02_Theta { get; }

        public double NbfiRd { get; private set; }
        #endregion properties

        #region methods

        /// <summary>
        /// Everything after " = " comes from the converter, so the units and rounding depend on it.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(NbfiRd);
        }

        private void Calculate()
        {
            // Example: χ_fi 0.5, k_p0.2,θ 0.4, A_eff 0.008, f_y 355e6 and γ_M,fi 1.0 give 0.5 ·
            // 0.4 · 0.008 · 355e6 = 568,000.
            NbfiRd = Chi_fi * kp02_Theta * Aeff * Fy / GammeMFi;
        }

        #endregion methods

    }
}
