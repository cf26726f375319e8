/*
 * Models a bending moment spread over an interval of the x axis, in a given load direction. The
 * constructor checks the two ends and their order first, then rounds both ends to five decimals,
 * and checks the moment last. Scaling returns a new instance built through the same constructor,
 * so every check runs again on the scaled copy. The interval ends are what the load reports as its
 * x coordinates.
 */
using DaldaVo.Solver.Enums;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.Loads
{
    public class DistributedBending : Load
    {
        public DistributedBending(double startLocationOnXAxis, double endLocationOnXAxis, double bendingMoment, LoadDirection loadDirection)
        {
            // This check rejects NaN and the two extreme finite doubles. Infinities also fail,
            // because +Infinity compares >= MaxValue and -Infinity compares <= MinValue.
            if (double.IsNaN(startLocationOnXAxis) || startLocationOnXAxis <= double.MinValue || startLocationOnXAxis >= double.MaxValue)
                throw new ArgumentException($"'{startLocationOnXAxis}' is not a valid input for {nameof(startLocationOnXAxis)}");

            if (double.IsNaN(endLocationOnXAxis) || endLocationOnXAxis <= double.MinValue || endLocationOnXAxis >= double.MaxValue)
                throw new ArgumentException($"'{endLocationOnXAxis}' is not a valid input for {nameof(endLocationOnXAxis)}");

            // Equal ends are rejected as well, so a zero-length interval can never be built.
            if (startLocationOnXAxis >= endLocationOnXAxis)
                throw new ArgumentException($"{nameof(startLocationOnXAxis)} must be smaller than {nameof(endLocationOnXAxis)}");

            // Math.Round uses its default midpoint mode, and stored positions keep at most five
            // decimals. For example, 2.1234567 is stored as 2.12346.
            StartLocationOnXAxis = Math.Round(startLocationOnXAxis, 5);
            EndLocationOnXAxis = Math.Round(endLocationOnXAxis, 5);

            // The moment gets the same finite, non-NaN rule as the positions, but its sign is
            // free.
            if (double.IsNaN(bendingMoment) || bendingMoment <= double.MinValue || bendingMoment >= double.MaxValue)
                throw new ArgumentException($"'{bendingMoment}' is not a valid input for {nameof(bendingMoment)}");

            BendingMoment = bendingMoment; ;
            LoadDirection = loadDirection;
        }

        public double StartLocationOnXAxis { get; }
        public double EndLocationOnXAxis { get; }
        public double BendingMoment { get; }
        public LoadDirection LoadDirection { get; }

        /// <summary>
        /// The positions are already rounded, so rounding them again leaves them unchanged. If the
        /// scaled moment overflows to infinity, or the factor is NaN, the constructor throws
        /// ArgumentException.
        /// </summary>
        internal override Load GetCopyMultiplyedByFactor(double factor)
        {
            var result = new DistributedBending(StartLocationOnXAxis, EndLocationOnXAxis, BendingMoment * factor, LoadDirection);

            return result;

        }

        /// <summary>
        /// Start comes first and end second in the returned list.
        /// </summary>
        internal override IReadOnlyList<double> GetXCoordinates()
        {
            var result = new List<double>()
            {
                StartLocationOnXAxis,
                EndLocationOnXAxis
            };

            return result.AsReadOnly();
        }
    }
}
