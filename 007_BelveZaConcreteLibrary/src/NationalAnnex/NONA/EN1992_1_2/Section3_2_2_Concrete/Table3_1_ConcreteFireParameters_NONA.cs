/*
 * Gives the concrete strength reduction at elevated temperature, with Norwegian curves for
 * high-strength concrete. fck selects one of three piecewise-linear curves, and the ratio is
 * interpolated on it at the requested temperature. When fck is below every class threshold, no
 * curve is chosen and the general table is used instead. The curves are static, read-only and
 * shared by all instances.
 */
using BelveZa.Concrete.Library.Models.Material;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.EN1992_1_2.Section3_2_2_Concrete
{
    public class Table3_1_ConcreteFireParameters_NONA : global::BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete.Table3_1_ConcreteFireParameters
    {
        /// <summary>
        /// Each list holds (temperature, strength ratio) points in ascending order of temperature.
        /// Interpolate depends on this order.
        /// </summary>
        private static readonly List<(double Temp, double Ratio)> _class1 = new()
        {
            (20, 1.00), (50, 1.00), (100, 1.00), (200, 0.90),
            (400, 0.70), (800, 0.15), (1000, 0.05), (1200, 0.00),
        };

        private static readonly List<(double Temp, double Ratio)> _class2 = new()
        {
            (20, 1.00), (50, 1.00), (100, 0.85), (400, 0.70),
            (800, 0.15), (1000, 0.05), (1200, 0.00),
        };

        private static readonly List<(double Temp, double Ratio)> _class3 = new()
        {
            (20, 1.00), (50, 1.00), (100, 0.75), (400, 0.45),
            (800, 0.15), (1000, 0.05), (1200, 0.00),
        };


        public override double Get_fc0Ratio(double temp, ConcreteMaterial material)
        {
            // GetHighStrengthClass returns null below 65 MPa.
            var highStrengthClass = GetHighStrengthClass(material.fck);
            if (highStrengthClass == null) return base.Get_fc0Ratio(temp, material);
            return Interpolate(highStrengthClass, temp);
        }

        private static List<(double Temp, double Ratio)> GetHighStrengthClass(double fck)
        {
            // fck in Pa, convert to MPa
            double fck_MPa = fck / 1e6;

            // Thresholds are tested from highest to lowest, so each fck maps to one class: 95 MPa
            // and up uses class 3, 75 to 95 uses class 2, and 65 to 75 uses class 1. The small
            // offset lets values that convert from Pa to just under the boundary still match.
            if (fck_MPa >= 94.999999999) return _class3;
            if (fck_MPa >= 74.999999999) return _class2;
            if (fck_MPa >= 64.999999999) return _class1;
            return null;
        }

        private static double Interpolate(List<(double Temp, double Ratio)> table, double temp)
        {
            // Temperatures outside the table are clamped to the end ratios, so anything below 20
            // gives 1.00 and anything above 1200 gives 0.00.
            if (temp <= table[0].Temp) return table[0].Ratio;
            if (temp >= table[table.Count - 1].Temp) return table[table.Count - 1].Ratio;

            for (int i = 1; i < table.Count; i++)
            {
                if (temp <= table[i].Temp)
                {
                    var (t0, r0) = table[i - 1];
                    var (t1, r1) = table[i];
                    // Linear interpolation between the bracketing points. For class 1 at 300: 0.90
                    // + 100 · (0.70 − 0.90) / 200 = 0.80.
                    return r0 + (temp - t0) * (r1 - r0) / (t1 - t0);
                }
            }

            return table[table.Count - 1].Ratio;
        }
    }
}
