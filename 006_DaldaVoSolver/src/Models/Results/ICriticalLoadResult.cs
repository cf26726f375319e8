/*
 * Exposes a critical load factor and a static helper that picks the smallest factor among several
 * results.
 */
using System.Diagnostics.CodeAnalysis;

namespace DaldaVo.Solver.Models.Results
{
    public interface ICriticalLoadResult
    {
        double CriticalLoadFactor { get; }

        public static double GetMinimumCriticalLoadFactor(params ICriticalLoadResult[] results)
        {
            // A null array or an empty argument list throws. Example: factors 3.2 and 1.8 return
            // 1.8.
            if (results == null || results.Length == 0)
                throw new ArgumentException("At least one ICriticalLoadResult must be provided.", nameof(results));

            return results.Min(r => r.CriticalLoadFactor);
        }
    }
}
