using MathNet.Numerics;
using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section5_8_7_2_NominelStiffness
{
    /// <summary>
    /// Moment magnification for slender compression members. Axial force is signed with compression
    /// negative, so any positive NEd counts as tension.
    /// </summary>
    public static class Section5_8_7_3_MomentMagnificationFactor
    {
        /// <summary>
        /// Eq 5.32.
        /// </summary>
        /// <param name="L0">Effective length of compression member.</param>
        /// <param name="EI">EI Nominal flexural stiffness.</param>
        /// <param name="NEd">Design value of axial load.</param>
        /// <param name="c0">Coefficient depending on distribution of theoritical first order moment.
        ///                 - Constant first order moment : 8.
        ///                 - Parabolic distribution of first order moment : 9.6.
        ///                 - Triangular distribution of first order moment : 12.</param>
        /// <returns>Moment Magnification Factor.</returns>
        public static double GetMomentMagnificationFactor(double L0, double EI, double NEd, double c0 = 8)
        {
            // Tension gets no magnification. NEd of zero falls through and still yields 1, because
            // B / 0 is infinity and A / infinity is 0.
            if (NEd > 0)
                return 1; // Section 5.8.7.3.(1).

            double A = Math.PI * Math.PI / c0;
            // B is the buckling load, pi² · EI / L0².
            double B = EI * Math.PI * Math.PI / (L0 * L0);

            // At or beyond the buckling load the denominator below would be zero or negative, so
            // infinity signals instability.
            if (Math.Abs(NEd) >= B)
                return double.PositiveInfinity;

            // Example: c0 = 8 gives A ≈ 1.234, and with B / |NEd| = 3 the factor is 1 + 1.234 / 2
            // ≈ 1.62.
            double Result = 1 + A / (B / Math.Abs(NEd) - 1);

            return Result;
        }

        /// <summary>
        /// Section 5.8.7.3.(2). cO value. This section provides a method to calculate cO.
        /// </summary>
        /// <param name="sectionalForces">Sectional forces along the members.</param>
        public static double GetC0Coefficient(List<SectionalForceMMF> sectionalForces)
        {
            try
            {
                // Four points are the minimum so that at least two remain after both ends are
                // dropped.
                if (sectionalForces == null || sectionalForces.Count < 4) //No values were inserted, or the list is not enough for statistical analysis.
                    return 8;

                // This test runs on the full list, before the end points are trimmed.
                if (sectionalForces.All(sf => Math.Abs(sf.M) < 1e-9))     //Moments are zero.
                    return 8;

                sectionalForces = sectionalForces.Skip(1).Take(sectionalForces.Count - 2).ToList();             //For edge values is taken to zero, because the curving is not known.

                double[] x_values = sectionalForces.Select(sf => sf.X).ToArray();
                double minX = x_values.Min();
                double maxX = x_values.Max();

                double[] m_values = sectionalForces.Select(sf => sf.M).ToArray();
                // max keeps its sign: {5, -9, 7} gives -9, so every trial shape carries the sign
                // of the peak moment.
                double max = m_values.OrderByDescending(Math.Abs).First();
                double average = m_values.Average();

                double[] f1 = Enumerable.Repeat(max, x_values.Length).ToArray();                                            //constant 
                double[] f2 = Enumerable.Repeat(average, x_values.Length).ToArray();                                        //constant 

                double e1 = CalculateError(f1, m_values);
                double e2 = CalculateError(f2, m_values);

                // The triangles run from zero at one end of the trimmed span to max at the other.
                // Both these and the parabola rely on the trimmed points spanning a nonzero x
                // range.
                double[] f3 = x_values.Select(x => max * (x - minX) / (maxX - minX)).ToArray();                             //linear upward
                double[] f4 = x_values.Select(x => max * (maxX - x) / (maxX - minX)).ToArray();                             //linear downward

                double e3 = CalculateError(f3, m_values);
                double e4 = CalculateError(f4, m_values);

                double[] f6 = x_values.Select(x => {
                    double X = (x - minX) / (maxX - minX);
                    // Zero at both ends and max at mid-span: X = 0.5 gives 4 · max · 0.25 = max.
                    return 4 * max * X * (1 - X);
                }).ToArray();                   //parabola

                double e6 = CalculateError(f6, m_values);

                // A diagram fitting several shapes gets the first match, so 8 beats 9.6, which
                // beats 12.
                if (e1 < 0.2)
                    return 8;
                if (e6 < 0.2)
                    return 9.6;
                if (e3 < 0.2 || e4 < 0.2)
                    return 12;

                // No shape fits within 0.2, so the constant-moment value is used.
                return 8;
            }
            catch
            {
                return 8;
            }
        }

        /// <summary>
        /// Population standard error divided by the largest observed magnitude, with that divisor
        /// floored at 100. Example: an error of 30 with a peak of 1000 gives 0.03, while with a
        /// peak of 40 the divisor is 100 and the result is 0.3.
        /// </summary>
        private static double CalculateError(double[] predicted, double[] observed)
        {
            double population = GoodnessOfFit.PopulationStandardError(predicted, observed);
            double abs_max = Math.Max(observed.Max(item => Math.Abs(item)), 100);

            double error = Math.Abs(population) / abs_max;

            return error;
        }
    }
}
