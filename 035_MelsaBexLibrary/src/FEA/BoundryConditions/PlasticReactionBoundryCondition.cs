using System;

namespace MelsaBex.Library.FEA.BoundryConditions
{
    /// <summary>
    /// Constains a plastic reaction limit for a degree of freedom.
    /// </summary>
    internal class PlasticReactionBoundryCondition
    {
        internal PlasticReactionBoundryCondition(DegreeOfFreedom degreeOfFreedom, double? upperLimit, double? lowerLimit)
        {
            DegreeOfFreedom = degreeOfFreedom ?? throw new ArgumentNullException(nameof(degreeOfFreedom));
            // At least one side must have a limit; a side left null means there is no limit in
            // that direction.
            if (!upperLimit.HasValue && !lowerLimit.HasValue)
            {
                throw new ArgumentException("Not a valid plastic reaction");
            }

            // The upper limit must be zero or more and the lower limit zero or less, so each one
            // sits on its own side of zero.
            if (upperLimit is not null && (double.IsNaN(upperLimit.Value) || upperLimit < 0))
            {
                throw new ArgumentOutOfRangeException($"'{upperLimit}' is not a valid input {nameof(upperLimit)}", nameof(upperLimit));
            }

            if (lowerLimit is not null && (double.IsNaN(lowerLimit.Value) || lowerLimit > 0))
            {
                throw new ArgumentOutOfRangeException($"'{lowerLimit}' is not a valid input {nameof(lowerLimit)}", nameof(lowerLimit));
            }

            UpperLimit = upperLimit;
            LowerLimit = lowerLimit;
        }

        internal DegreeOfFreedom DegreeOfFreedom { get; }
        internal double? UpperLimit { get; }
        internal double? LowerLimit { get; }

        /// <summary>
        /// Returns true if the limit has not been reached, otherwise false.
        /// </summary>
        /// <param name="reaction"></param>
        /// <returns></returns>
        internal bool IsWithinLimit(double reaction)
        {
            // A reaction exactly equal to a limit still counts as within it.
            if(UpperLimit.HasValue && reaction > UpperLimit)
            {
                return false;
            }

            if (LowerLimit.HasValue && reaction < LowerLimit)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the factor of the reaction relative to the plastic limit in the same direction.
        /// </summary>
        /// <param name="reaction"></param>
        /// <returns></returns>
        internal double PlasticExedanceFator(double reaction)
        {
            // Dividing a negative reaction by a negative lower limit gives a positive factor, so
            // both directions are ranked on one scale; a reaction of -30 against a lower limit of
            // -20 gives 1.5.
            if(UpperLimit.HasValue && reaction > 0)
            {
                return reaction / UpperLimit.Value;
            }
            if (LowerLimit.HasValue && reaction < 0)
            {
                return reaction / LowerLimit.Value;
            }
            // A reaction on a side with no limit, or a reaction of zero, gives 0 and is ranked
            // last.
            return 0;
        }

        /// <summary>
        /// Returns the plastic remanings reaction that we don't have stiffness for. 
        /// </summary>
        /// <param name="elasticReaction"></param>
        /// <returns></returns>
        internal double GetPlasticReaction(double elasticReaction)
        {
            // The force returned is the limit itself, not the elastic reaction, so the released
            // support holds exactly its capacity.
            if(UpperLimit.HasValue && elasticReaction > 0)
            {
                return UpperLimit.Value;
            }
            if (LowerLimit.HasValue && elasticReaction < 0)
            {
                return LowerLimit.Value;
            }
            return 0;
        }
    }
}
