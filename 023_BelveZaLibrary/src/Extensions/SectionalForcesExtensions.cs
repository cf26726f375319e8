using BelveZa.Library.Models;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Library.Extensions
{
    /// <summary>
    /// Finds peak points in sectional-force series.
    /// </summary>
    public static class SectionalForcesExtensions
    {

        /// <summary>
        /// Get the local maxima and minima sectional forces
        /// </summary>
        /// <param name="sectionalForces"></param>
        /// <returns></returns>
        public static List<SectionalForce> GetLocalMaximaMinima(this List<SectionalForce> sectionalForces)
        {

            // Each run of the same sign yields one peak: the largest value in a positive run and
            // the most negative in a negative run.
            var (positiveSegments, negativeSegments) = GetSegments(sectionalForces);
            var result = new List<SectionalForce>();

            foreach (var segment in positiveSegments)
            {
                if (segment.Count > 0)
                {
                    // On a tie the first point in series order wins, because the sort is stable.
                    var max = segment.OrderByDescending(sf => sf.Value).First();
                    result.Add(max);
                }
            }

            // The result lists all positive peaks first, then all negative peaks. It is not sorted
            // by location.
            foreach (var segment in negativeSegments)
            {
                if (segment.Count > 0)
                {
                    var min = segment.OrderBy(sf => sf.Value).First();
                    result.Add(min);
                }
            }

            return result;
        }

        /// <summary>
        /// Split a sectional-force series into contiguous runs of the same sign;
        /// zero-valued points belong to no segment. Positive and negative runs are returned
        /// in two separate lists, each in the order they appear in the series.
        /// </summary>
        /// <param name="sectionalForces"></param>
        /// <returns></returns>
        private static (List<List<SectionalForce>> positiveSegments, List<List<SectionalForce>> negativeSegments) GetSegments(this List<SectionalForce> sectionalForces)
        {
            var positiveSegments = new List<List<SectionalForce>>();
            var negativeSegments = new List<List<SectionalForce>>();
            List<SectionalForce>? currentSegment = null;
            bool? isCurrentSegmentPositive = null;

            foreach (var sf in sectionalForces)
            {
                // Zeros are skipped but do not end a run, so +, 0, + stays one positive run.
                if (sf.Value == 0) continue;

                // Because zeros are already skipped, this test means strictly positive.
                bool isPositive = sf.Value >= 0;

                // A new run starts at the first non-zero point and at every change of sign.
                if (currentSegment == null || isCurrentSegmentPositive != isPositive)
                {
                    currentSegment = new List<SectionalForce>();
                    isCurrentSegmentPositive = isPositive;

                    if (isPositive)
                        positiveSegments.Add(currentSegment);
                    else
                        negativeSegments.Add(currentSegment);
                }

                currentSegment.Add(sf);
            }

            return (positiveSegments, negativeSegments);
        }
    }
}
