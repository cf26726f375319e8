/*
 * Class 4 counterpart of the compression resistance, computing N_fi,θ,Rd = k_p0.2,θ · A_eff · f_y
 * / γ_M,fi. The value is computed once, after validation, in the internal constructor. It is
 * reachable through IEq4_5_CompressionResistance, like the gross-section variant.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression
{
    public class Eq4_5_CompressionResistance_Class4 : IEq4_5_CompressionResistance
    {
        public string EquationLatexString { get; } = @"N_{fi,\theta,Rd} = k_{p0.2,\theta} \cdot A_{eff} \frac{ f_y}{\gamma_{M,fi}}";
        public string EquationNo { get; } = "Eq. 4.5";

        /// <summary>
        /// Stored values are validated in the order f_y, A_eff, γ_M,fi, k_p0.2,θ, so the first bad
        /// one is the one reported. Only k_p0.2,θ accepts zero.
        /// </summary>
        internal Eq4_5_CompressionResistance_Class4(double fy, double Aeff, double gammeMFi, double kp02_Theta)
        {
            Fy = fy;
            this.Aeff = Aeff;
            GammeMFi = gammeMFi;
            this.kp02_Theta = kp02_Theta;

            if (Fy <= 0d || double.IsNaN(Fy)) throw new System.ArgumentException($"Fy value out of range - {Fy}");
            if (this.Aeff <= 0d || double.IsNaN(this.Aeff)) throw new System.ArgumentException($"Aeff value out of range - {this.Aeff}");
            if (GammeMFi <= 0d || double.IsNaN(GammeMFi)) throw new System.ArgumentException($"GammeMFi value out of range - {GammeMFi}");
            if (this.kp02_Theta < 0d || double.IsNaN(this.kp02_Theta)) throw new System.ArgumentException($"kp02_Theta value out of range - {this.kp02_Theta}");

            Calculate();
        }

        #region properties

        public double Fy { get; }

        public double Aeff { get; }

        public double GammeMFi { get; }

        public double kp02_Theta { get; }

        /// <summary>
        /// Eq. 4.5
        /// </summary>
        public double NfiRd { get; private set; }
        #endregion properties

        #region methods

        /// <summary>
        /// The display units and precision of the appended result are decided by the converter.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(NfiRd);
        }

        private void Calculate()
        {
            // The checks guarantee a positive divisor. Example: k_p0.2,θ 0.4, A_eff 0.008, f_y
            // 355e6 and γ_M,fi 1.0 give 1,136,000.
            NfiRd = kp02_Theta * Aeff * Fy / GammeMFi;
        }

        #endregion methods

    }
}
