/*
 * Averages the long-term share of bending moment over a member's length. The two lists are paired
 * by index, and each run of two adjacent points becomes a SectionalForcePiece. Each piece's
 * clamped ratio of mean long-term to mean moment is weighted by its length, summed, divided by the
 * total length and rounded to three decimals.
 */
namespace BelveZa.Concrete.Library.Services.LongTermRatio
{
    public static class LongTermRatioServices
    {
        public static double CalculateLongTermRatio(IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> longTermSectionalForces)
        {
            // If either list is empty, the method returns 1 without any further checks.
            if (!sectionalForces.Any() || !longTermSectionalForces.Any())
                return 1;

            // This must run before the indexed loop so that index i refers to the same location in
            // both lists.
            CheckAllElementsInListsAreAtSameLocations(sectionalForces, longTermSectionalForces);

            var sectionalForcesList = sectionalForces.ToList();
            var longTermSectionalForcesList = longTermSectionalForces.ToList();

            var sectionalForcePieces = new List<SectionalForcePiece>();

            // A single point makes no pieces, so totalDistance is zero and the first point's ratio
            // is returned.
            for (int i = 1; i < sectionalForcesList.Count; i++)
            {
                var current = sectionalForcesList[i - 1];
                var next = sectionalForcesList[i];

                var currentLongTerm = longTermSectionalForcesList[i - 1];
                var nextLongTerm = longTermSectionalForcesList[i];

                sectionalForcePieces.Add(new SectionalForcePiece(current.Location, next.Location, current.BendingMoment, next.BendingMoment, currentLongTerm.BendingMoment, nextLongTerm.BendingMoment));
            }

            double ratio = 0;

            foreach (var sectionalForcePiece in sectionalForcePieces)
            {
                // For example, a piece of length 2 with a long-term mean of 20 and a mean of 50
                // adds 0.4 × 2 = 0.8.
                ratio += ClampedRatio(sectionalForcePiece.BendingMomentLongTermMean, sectionalForcePiece.BendingMomentMean) * sectionalForcePiece.Distance;
            }

            // Only the first and last locations are used. Points that are out of order already
            // fail when a piece gets a negative distance.
            var totalDistance = sectionalForcesList.Last().Location - sectionalForcesList.First().Location;

            // With no length to weight by, the ratio at the first point is used.
            if (totalDistance == 0)
                return Math.Round(ClampedRatio(longTermSectionalForcesList[0].BendingMoment, sectionalForcesList[0].BendingMoment), 3);

            // Example: pieces of length 2 at ratio 0.4 and length 3 at ratio 1 give (0.8 + 3) / 5
            // = 0.76.
            return Math.Round(ratio / totalDistance, 3);

            // The long-term share of a moment, kept within 0 to 1; a zero moment has none.
            static double ClampedRatio(double longTermMoment, double moment)
                => moment == 0 ? 0 : Math.Min(Math.Max(longTermMoment / moment, 0), 1);
        }

        /// <summary>
        /// Counts are compared first because Zip stops silently at the shorter list; locations must
        /// then match exactly, with no tolerance.
        /// </summary>
        private static void CheckAllElementsInListsAreAtSameLocations(IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> longTermSectionalForces)
        {
            if (sectionalForces.Count() != longTermSectionalForces.Count())
                throw new Exception("Sectional forces list must be the same length");

            if (sectionalForces.Zip(longTermSectionalForces, (sectionalForce, longTermSectionalForce) =>
            {
                return sectionalForce.Location != longTermSectionalForce.Location;
            }).Any(x => x))
                throw new Exception("Sectional forces must be of the same location");
        }
    }
}
