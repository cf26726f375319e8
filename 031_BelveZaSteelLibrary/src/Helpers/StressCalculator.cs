/*
 * Computes shear stresses at a stress point of a section from a shear force, a torsion moment or a
 * warping moment. It also picks the largest-magnitude value from a list while keeping its sign.
 */
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models;

namespace BelveZa.Steel.Library.Helpers
{
    internal class StressCalculator
    {
        internal double GetTauEd(Section section, StressPoint stressPoint, SectionalForce sectionalForce)
        {
            if (section.Iy > 0 && !double.IsNaN(section.Iy) && stressPoint != null)
            {
                // Computes tau = VzEd·Sy/(Iy·t). For example, VzEd 100e3, Sy 1e-3, Iy 1e-4 and t
                // 0.01 give 1e8. A zero, negative or NaN Iy, or a null point, gives NaN.
                var tau = (sectionalForce.VzEd * stressPoint.Sy) / (section.Iy * stressPoint.t);
                return tau;
            }
            return double.NaN;
        }
        internal double GetTauTEd(Section section, StressPoint stressPoint, double TtEd)
        {
            return stressPoint.TauXY(0, 0, TtEd, 0);
        }

        internal double GetTauWEd(Section section, StressPoint stressPoint, double TwEd)
        {
            if (section.Iw > 0 && !double.IsNaN(section.Iw) && stressPoint != null)
            {                
                // Like GetTauEd, this returns NaN when Iw is not positive, is NaN, or the point is
                // null.
                var tau = -(TwEd / section.Iw * stressPoint.SOmega) / stressPoint.t;
                return tau;
            }

            return double.NaN;
        }

        internal double GetAbsMaxWithSign(List<double> values)
        {
            List<(double value, double absValue)> list = new List<(double value, double absValue)>();
            foreach (var item in values)
            {
                list.Add((item, Math.Abs(item)));
            }
            var maxAbsValue = list.Max(item => item.absValue);

            // Returns the first value with the largest magnitude, so [3, -5, 4] gives -5 and [5,
            // -5] gives 5. An empty list makes Max throw.
            return list.Find(item => item.absValue == maxAbsValue).value;
        }
    }
}
