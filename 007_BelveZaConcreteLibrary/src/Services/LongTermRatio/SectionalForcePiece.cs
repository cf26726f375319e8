/*
 * Holds one segment between two adjacent points: its length, plus the average of the end moments
 * for both the full and long-term cases. The length weights the segment and the two averages form
 * its ratio.
 */
namespace BelveZa.Concrete.Library.Services.LongTermRatio
{
    internal class SectionalForcePiece
    {
        internal SectionalForcePiece(double location1, double location2, double bendingMoment1, double bendingMoment2, double bendingMomentLongTerm1, double bendingMomentLongTerm2)
        {
            Location1 = location1;
            Location2 = location2;
            BendingMoment1 = bendingMoment1;
            BendingMoment2 = bendingMoment2;
            BendingMomentLongTerm1 = bendingMomentLongTerm1;
            BendingMomentLongTerm2 = bendingMomentLongTerm2;

            // Rounding to 12 places turns floating-point noise between near-equal locations into
            // zero rather than a tiny negative that would throw. Location2 and location1 hold the
            // caller's values.
            Distance = Math.Round(Location2 - location1, 12);
            // This is the plain average of the end values, so 30 and 70 give 50.
            BendingMomentMean = (BendingMoment1 + BendingMoment2) / 2;
            BendingMomentLongTermMean = (BendingMomentLongTerm1 + BendingMomentLongTerm2) / 2;

            // A negative length means the locations decrease, and the check runs only after every
            // property has been set.
            if (Distance < 0)
                throw new Exception("Distance is out of range");
        }

        internal double Location1 { get; }
        internal double Location2 { get; }
        internal double BendingMoment1 { get; }
        internal double BendingMoment2 { get; }
        internal double BendingMomentLongTerm1 { get; }
        internal double BendingMomentLongTerm2 { get; }

        internal double Distance { get; }
        internal double BendingMomentMean { get; }
        internal double BendingMomentLongTermMean { get; }
    }
}
