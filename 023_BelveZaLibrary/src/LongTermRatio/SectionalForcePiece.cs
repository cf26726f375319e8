using System;

namespace BelveZa.Library.LongTermRatio
{
    /// <summary>
    /// The segment length is rounded to 12 decimals.
    /// Two SectionalForce groups in a segment. Used for long-term sectional
    /// force ratio calculations between short-term and long-term results.
    /// </summary>
    internal class SectionalForcePiece
    {
        /// <summary>
        /// One segment between two neighbouring points. The means are plain averages of the two end
        /// values.
        /// </summary>
        internal SectionalForcePiece(double location1, double location2, double value1, double value2, double valueLongTerm1, double valueLongTerm2)
        {
            Location1 = location1;
            Location2 = location2;
            Value1 = value1;
            Value2 = value2;
            ValueLongTerm1 = valueLongTerm1;
            ValueLongTerm2 = valueLongTerm2;
            // Rounding to 12 decimals turns floating-point noise such as -1e-14 into zero, so it
            // does not trip the negative check below.
            Distance = Math.Round(Location2 - location1, 12);
            ValueMean = (Value1 + Value2) / 2;
            ValueLongTermMean = (ValueLongTerm1 + ValueLongTerm2) / 2;

            // Thrown when location2 is before location1, that is, when the points are out of
            // order.
            if (Distance < 0)
                throw new Exception("Distance is out of range");


        }

        internal double Location1 { get; }
        internal double Location2 { get; }

        internal double Value1 { get; }
        internal double Value2 { get; }

        internal double ValueLongTerm1 { get; }
        internal double ValueLongTerm2 { get; }

        /// <summary>
        /// Length of the segment.
        /// </summary>
        internal double Distance { get; }
        internal double ValueMean { get; }
        internal double ValueLongTermMean { get; }

    }
}
