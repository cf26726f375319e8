/*
 * Combines two utilization ratios into the governing one, the larger of the two, so 0.8 and 0.95
 * give 0.95; NaN in either input yields NaN.
 */
using BelveZa.Timber.Library.Enums;
using GarveZa.Library;

namespace BelveZa.Timber.Library.Helpers
{
    internal static class UtilizationCalculator
    {
        internal static double GetCombinedUtilization(double utilization1, double utiliztion2)
        {
            if (double.IsNaN(utilization1) || double.IsNaN(utiliztion2)) return double.NaN;

            return Math.Max(utilization1, utiliztion2);
        }
    }
}
