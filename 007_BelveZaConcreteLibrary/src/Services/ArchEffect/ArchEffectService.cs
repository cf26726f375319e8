/*
 * Measures the absolute distance from an x coordinate to its closest support coordinate. It works
 * on a single value or on a list, returned in input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services.ArchEffect
{
    public static class ArchEffectService
    {
        public static List<double> GetDistanceToSupports(IEnumerable<double> xValues, IEnumerable<double> SupportXValues)
        {
            List<double> distances = new List<double>();

            foreach (var xValue in xValues)
            {
                distances.Add(GetDistanceToSupports(xValue, SupportXValues));
            }

            return distances;
        }

        public static double GetDistanceToSupports(double xValue, IEnumerable<double> SupportXValues)
        {
            // First throws on an empty support list. Example: x = 3 with supports 0 and 10 gives
            // 3.
            var nearestSupportXValue = SupportXValues.OrderBy(item => Math.Abs(xValue - item)).First();
            var distance = Math.Abs(xValue - nearestSupportXValue);
            return distance;
        }
    }
}
