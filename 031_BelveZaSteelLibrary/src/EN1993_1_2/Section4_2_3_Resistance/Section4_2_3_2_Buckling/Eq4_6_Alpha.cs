/*
 * Computes the imperfection factor α = 0.65 · √(235e6 / f_y) once at construction. f_y is compared
 * against 235e6, so it is expected in pascals.
 */
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling
{
    public class Eq4_6_Alpha
    {
        public string EquationRtfString { get; } = "α = 0.65 * sqrt(235/fy)";
        public string EquationNo { get; } = "Eq. 4.6";

        public Eq4_6_Alpha(double fy)
        {
            Fy = fy;
            Alpha = GetEq4_6();
        }

        #region properties

        public double Fy { get; }

        public double Alpha { get; }

        #endregion properties

        #region methods
        
        private double GetEq4_6()
        {
            // A non-positive or NaN f_y yields NaN instead of throwing, so callers must check
            // Alpha. Example: 355e6 gives 0.65 · √0.662 ≈ 0.529, and 235e6 gives exactly 0.65.
            if (Fy > 0 && !double.IsNaN(Fy))
            {
                double Alpha = 0.65 * Math.Sqrt(235e6 / Fy);
                return Alpha;
            }
            else
                return double.NaN;
        }

        #endregion methods
    }
}
