using BelveZa.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Library.LongTermRatio
{
    /// <summary>
    /// Weighted averages of long-term to total sectional force along a member.
    /// </summary>
    public static class LongTermRatioServices
    {

        /// <summary>
        /// Compute the area ratio between the long-term sectional forces and the mean sectional force area.
        /// Each segment contributes its long-term to short-term mean ratio, clamped to [0, 1],
        /// weighted by the segment length; the sum is divided by the total length.
        /// Returns 1 when either list is empty or all sectional forces are zero.
        /// </summary>
        /// <param name="sectionalForces">Sectional forces along the member.</param>
        /// <param name="longTermSectionalForces">Long-term sectional forces at the same locations.</param>
        /// <returns>The area ratio, rounded to 3 decimals.</returns>
        /// <exception cref="Exception">The lists differ in length or location.</exception>
        public static double CalculateLongTermRatio(IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> longTermSectionalForces)
        {

            bool sfAreNotAllZeros,isValid;
            double numerator, denominator;

            // An empty series on either side gives 1, meaning the whole force is treated as
            // long-term.
            if (!sectionalForces.Any() || !longTermSectionalForces.Any())
            {
                return 1;
            }

            // Values that round to 0 at 8 decimals count as zero. A series that is zero throughout
            // also gives 1.
            sfAreNotAllZeros = sectionalForces.Any(item => Math.Round(item.Value, 8) != 0);

            if (!sfAreNotAllZeros)
            {
                return 1;
            }
         

            // Throws if the lists differ in count or in location at any index. It runs before the
            // pieces are built, which index both lists in parallel.
            CheckAllElementsInListsAreAtSameLocations(sectionalForces, longTermSectionalForces);



            var _sectionalForces = sectionalForces.ToList();

            var _longTermSectionalForces = longTermSectionalForces.ToList();

            var sectionalForcePieces = new List<SectionalForcePiece>();

            // N points give N-1 pieces. A single point gives no pieces and a zero span, so the
            // result is 1.
            for (int index = 1; index < _sectionalForces.Count; index++)
            {
                SectionalForce __sectionalForce1 = _sectionalForces[index - 1],
                               __sectionalForce2 = _sectionalForces[index ];
                SectionalForce _longTermSectionalForce1 = _longTermSectionalForces[index - 1],
                               _longTermSectionalForce2 = _longTermSectionalForces[index ];

                 sectionalForcePieces.Add(new SectionalForcePiece(
                    location1:              __sectionalForce1.Location,
                    location2:              __sectionalForce2.Location,
                    value1:                 __sectionalForce1.Value,
                    value2:                 __sectionalForce2.Value,
                    valueLongTerm1:          _longTermSectionalForce1.Value,  
                    valueLongTerm2:          _longTermSectionalForce2.Value)  );

            }
            
            
            numerator = 0;

            foreach (var sectionalForcePiece in sectionalForcePieces)
            {
                double ratio = 0;

                // A piece whose mean is 0 adds nothing. Otherwise its ratio is clamped to [0, 1],
                // so opposite signs give 0 and a long-term share above the total gives 1.
                if (sectionalForcePiece.ValueMean != 0)
                    ratio = Math.Min(Math.Max(sectionalForcePiece.ValueLongTermMean / sectionalForcePiece.ValueMean, 0), 1);

                // Example: points at 0, 2 and 4 with forces 10, 10, 10 and long-term 4, 4, 8. The
                // ratios are 0.4 and 0.6, giving (0.8 + 1.2) / 4 = 0.5.
                numerator += ratio * sectionalForcePiece.Distance;
            }

            // The span uses the first and last locations, so the points must be in ascending
            // order. A descending pair makes a piece throw.
            denominator = _sectionalForces.Last().Location - _sectionalForces.First().Location;

            isValid = false;
            if (denominator != 0)
                isValid = true;

            double longTermRatio;

            // A zero span, for example when every location is equal, gives 1 rather than dividing
            // by zero.
            if (isValid == false)
                longTermRatio = 1;
            else
                longTermRatio = numerator / denominator;

            return Math.Round(longTermRatio, 3);
        }

        /// <summary>
        /// Sectional force pairs must be paired on their shared locations.
        /// </summary>
        /// <param name="sectionalForces"></param>
        /// <param name="longTermSectionalForces"></param>
        /// <exception cref="Exception">The lists differ in length or location.</exception>
        private static void CheckAllElementsInListsAreAtSameLocations(IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> longTermSectionalForces)
        {
            // Count() enumerates each source again, so both sequences must return the same items
            // on every pass.
            if (sectionalForces.Count()!= longTermSectionalForces.Count())
                throw new Exception("Sectional forces list must be the same length");

            // Locations are compared exactly, with no tolerance.
            var difference = sectionalForces.Zip(
                                longTermSectionalForces,
                               (sectionalForce, longTermSectionalForce) => sectionalForce.Location != longTermSectionalForce.Location
                               ).Any(x => x);

            if (difference)
                throw new Exception("Sectional forces must be of the same location");
        }

    }
}
