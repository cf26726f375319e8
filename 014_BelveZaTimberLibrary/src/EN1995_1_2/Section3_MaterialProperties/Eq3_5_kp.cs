/*
 * Computes kp = sqrt(450 / rho_k) in the constructor, after rejecting a negative or NaN rho_k.
 */
using System;

namespace BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties
{
    /// <summary>
    /// EQ 3.5 - Factor kp
    /// </summary>
    public class Eq3_5_kp
    {
        public string Equation { get; } = "Eq. 3.5";

        public Eq3_5_kp(double rho_k)
        {
            this.rho_k = rho_k;

            if (this.rho_k < 0 || double.IsNaN(this.rho_k))
                throw new Exception($"rho_k is out of range - {this.rho_k}");

            Calculate();
        }

        public double rho_k { get; }
        public double kp { get; private set; }

        void Calculate()
        {
            // Example: rho_k = 450 gives kp = 1, and a larger rho_k gives kp below 1.
            kp = Math.Sqrt(450.0 / rho_k);
        }
    }
}
