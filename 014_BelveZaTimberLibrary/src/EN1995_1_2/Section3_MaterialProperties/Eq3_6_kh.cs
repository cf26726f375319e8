/*
 * Computes kh from hp in the constructor, after rejecting a negative or NaN hp.
 */
using System;

namespace BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties
{
    /// <summary>
    /// EQ 3.6 - Factor kh
    /// </summary>
    public class Eq3_6_kh
    {
        public string Equation { get; } = "Eq. 3.6";

        public Eq3_6_kh(double hp)
        {
            this.hp = hp;

            if (this.hp < 0 || double.IsNaN(this.hp))
                throw new Exception($"hp is out of range - {this.hp}");

            Calculate();
        }

        public double hp { get; }
        public double kh { get; private set; }

        void Calculate()
        {
            // hp is scaled by 1000 before the comparison with 20. Example: hp = 0.005 gives hp_mm
            // = 5 and kh = sqrt(20/5) = 2, while any hp of 0.02 or more gives kh = 1.
            double hp_mm = hp * 1000;
            if (hp_mm < 20.0)
            {
                kh = Math.Sqrt(20.0 / hp_mm);
            }
            else
            {
                kh = 1.0;
            }
        }
    }
}
