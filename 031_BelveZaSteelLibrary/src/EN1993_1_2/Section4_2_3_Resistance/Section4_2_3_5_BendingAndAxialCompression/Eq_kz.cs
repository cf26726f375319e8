/*
 * Computes the interaction factor k_z = 1 − μ_z · |N_fi,Ed| / (χ_z,fi · A · k_y,θ · f_y / γ_M,fi)
 * once in the constructor. The divisor is a buckling resistance about z, built like the one in
 * Eq4_5_BucklingResistance. EquationLatexString holds only the right-hand side.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
    internal class Eq_kz
    {
        public string EquationLatexString { get; } = "1 - \\frac{\\mu_{z} \\cdot N_{fi,Ed}}{\\chi_{z,fi} \\cdot A \\cdot k_{y,theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";

        #region constructors

        /// <summary>
        /// μ_z and N_fi,Ed are only checked for NaN, and the others must be strictly positive.
        /// Unlike the resistance classes, a k_y,θ of zero is rejected here, so the divisor is never
        /// zero.
        /// </summary>
        public Eq_kz(double muZ, double NfiEd, double chiZFi, double A, double kyTheta, double fy, double gammaMfi)
        {
            MuZ = muZ;
            this.NfiEd = NfiEd;
            ChiZFi = chiZFi;
            this.A = A;
            this.kyTheta = kyTheta;
            this.fy = fy;
            GammaMfi = gammaMfi;

            if (double.IsNaN(MuZ)) throw new System.ArgumentException($"MuZ value out of range - {MuZ}");
            if (double.IsNaN(this.NfiEd)) throw new System.ArgumentException($"NfiEd value out of range - {this.NfiEd}");
            if (ChiZFi <= 0 || double.IsNaN(ChiZFi)) throw new System.ArgumentException($"ChiZFi value out of range - {ChiZFi}");
            if (this.A <= 0 || double.IsNaN(this.A)) throw new System.ArgumentException($"A value out of range - {this.A}");
            if (this.kyTheta <= 0 || double.IsNaN(this.kyTheta)) throw new System.ArgumentException($"kyTheta value out of range - {this.kyTheta}");
            if (GammaMfi <= 0 || double.IsNaN(GammaMfi)) throw new System.ArgumentException($"GammaMfi value out of range - {GammaMfi}");
            if (this.fy <= 0 || double.IsNaN(this.fy)) throw new System.ArgumentException($"fy value out of range - {this.fy}");

            kz = Get_kz();
        }
        #endregion constructors

        #region propertie

        public double MuZ { get; }

        public double NfiEd { get; }

        public double ChiZFi { get; }

        public double A { get; }

        public double kyTheta { get; }

        public double fy { get; }

        public double GammaMfi { get; }

        public double kz { get; }
        #endregion propertie

        #region methods

        private double Get_kz()
        {
            // The absolute value makes the sign convention of the axial force irrelevant. No
            // bounds are applied, so k_z can fall below zero or rise above one. Example: μ_z 0.5,
            // N −1e6, χ 0.5, A 0.01, k_y,θ 0.6, f_y 355e6 and γ 1.0 give a divisor of 1,065,000
            // and k_z ≈ 1 − 0.469 = 0.531.
            double kz = 1 - MuZ * System.Math.Abs(NfiEd) / (ChiZFi * A * kyTheta * fy / GammaMfi);
            return kz;
        }

        #endregion methods
    }
}
