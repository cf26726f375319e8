/*
 * Maps each buckling curve a to d to its imperfection factor α.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT
{
    public class Table6_3_ImperfectionFactors
    {
        public List<(BucklingCurve, double)> Table6_3 = new()
        {
            (BucklingCurve.a, 0.21),
            (BucklingCurve.b, 0.34),
            (BucklingCurve.c, 0.49),
            (BucklingCurve.d, 0.76),
        };

        public double GetAlphaLT(BucklingCurve bucklingCurve)
        {
            // Find returns the first pair whose curve equals the argument, or the default tuple
            // when none does.
            var tuple = Table6_3.Find(item => item.Item1 == bucklingCurve);
            if (tuple.Item1 != null)
            {
                return tuple.Item2;
            }
            return double.NaN;
        }
    }
}
