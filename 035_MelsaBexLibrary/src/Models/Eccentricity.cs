/*
 * Holds a fixed three-component offset along the local X, Y and Z axes, checked once in the
 * constructor so each stored value is a finite number.
 */
using System;

namespace MelsaBex.Library.Models
{
	public class Eccentricity
	{
        public Eccentricity(double eccentricityInLocalXDirection, double eccentricityInLocalYDirection, double eccentricityInLocalZDirection)
        {
            // The two bound comparisons reject negative and positive infinity, and also the exact
            // values double.MinValue and double.MaxValue; NaN needs its own test because every
            // comparison with NaN is false.
            if (double.IsNaN(eccentricityInLocalXDirection) || eccentricityInLocalXDirection <= double.MinValue || eccentricityInLocalXDirection >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(eccentricityInLocalXDirection));
            EccentricityInLocalXDirection = eccentricityInLocalXDirection;
            if (double.IsNaN(eccentricityInLocalYDirection) || eccentricityInLocalYDirection <= double.MinValue || eccentricityInLocalYDirection >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(eccentricityInLocalYDirection));
            EccentricityInLocalYDirection = eccentricityInLocalYDirection;
            if (double.IsNaN(eccentricityInLocalZDirection) || eccentricityInLocalZDirection <= double.MinValue || eccentricityInLocalZDirection >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(eccentricityInLocalZDirection));
            EccentricityInLocalZDirection = eccentricityInLocalZDirection;
        }

        /// <summary>
        /// Get-only, so the three components cannot change after construction.
        /// </summary>
        public double EccentricityInLocalXDirection { get; }
        public double EccentricityInLocalYDirection { get; }
        public double EccentricityInLocalZDirection { get; }
    }
}
