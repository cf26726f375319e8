using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Library.Helpers
{
    public static class InterpolationExtensions
    {
        /// <summary>
        /// Returns the interpolated value for key from a series of (Key, Value) points.
        /// Points are sorted by Key; keys outside the range clamp to the nearest endpoint.
        /// </summary>
        /// <param name="points">(Location, Value) pairs, e.g. Residual force magnitude.</param>
        /// <returns>The interpolated Value at the given key.</returns>
        /// <exception cref="ArgumentException">points is empty.</exception>
        public static double InterpolateAt(this IEnumerable<(double Key, double Value)> points, double key)
        {
            // Sorting here means callers may pass the points in any order. OrderBy is stable, so
            // points with equal keys keep their input order.
            var ordered = points.OrderBy(point => point.Key).ToList();

            if (ordered.Count == 0)
                throw new ArgumentException("Cannot interpolate over an empty series.", nameof(points));

            // Outside the range, hold the nearest endpoint's value instead of extrapolating.
            if (key <= ordered[0].Key) return ordered[0].Value;
            // Together with the line above, this guarantees the loop below sees a key strictly
            // inside the range.
            if (key >= ordered[^1].Key) return ordered[^1].Value;

            // Find the two points that bracket the key and blend between them.
            for (int i = 0; i < ordered.Count - 1; i++)
            {
                // Each bracket is half-open [Key i, Key i+1). A zero-width bracket from duplicate
                // keys is therefore always skipped, which avoids dividing by zero.
                if (key < ordered[i].Key || key >= ordered[i + 1].Key) continue;

                return LinearInterpolation(
                    key,
                    ordered[i].Key, ordered[i + 1].Key,
                    ordered[i].Value, ordered[i + 1].Value);
            }

            // Fallback that returns the last value if no bracket matches.
            return ordered[^1].Value;
        }

        private static double LinearInterpolation(double x, double x0, double x1, double y0, double y1)
        {
            // Example: x = 1.5 between (1, 10) and (2, 20) gives 10 × 0.5 + 20 × 0.5 = 15.
            return (y0 * (1 - (x - x0) / (x1 - x0))) + (y1 * ((x - x0) / (x1 - x0)));
        }

    }
}
