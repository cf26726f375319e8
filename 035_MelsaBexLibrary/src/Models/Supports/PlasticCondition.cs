/*
 * Abstract base for support conditions whose reaction is capped. It has a strictly positive upper
 * limit and a strictly negative lower limit, both infinite by default. It returns a plastic
 * reaction result and offers helpers to test a reaction against the limits, clamp it, and express
 * it as a fraction of the limit on its side.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Results.Reactions;
using System;

namespace MelsaBex.Library.Models.Supports
{
    public abstract class PlasticCondition : SupportCondition
    {
        protected PlasticCondition(DegreeOfFreedom degreeOfFreedom, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
            : base(degreeOfFreedom)
        {
            // A zero limit is rejected on either side, so each side always allows some reaction
            // before yielding.
            if (double.IsNaN(upperPlasticLimit) || upperPlasticLimit <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(upperPlasticLimit));
            }

            UpperPlasticLimit = upperPlasticLimit;

            if (double.IsNaN(lowerPlasticLimit) || lowerPlasticLimit >= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(lowerPlasticLimit));
            }

            LowerPlasticLimit = lowerPlasticLimit;
        }

        public double UpperPlasticLimit { get; }
        public double LowerPlasticLimit { get; }

        /// <summary>
        /// Same reaction read as the base class, but wrapped as a PlasticReactionResult.
        /// </summary>
        internal override PlasticReactionResult GetResult(FEAVector reactionVector)
        {
            double reaction = reactionVector[DegreeOfFreedom];
            return new PlasticReactionResult(this, reaction, DegreeOfFreedom);
        }

        internal bool IsWithinPlasticLimit(double reaction)
        {
            // Rounding to five decimals absorbs solver noise: with an upper limit of 10, a
            // reaction of 10.000004 rounds to 10 and still counts as within.
            if (System.Math.Round(reaction, 5) > UpperPlasticLimit)
            {
                return false;
            }

            if (System.Math.Round(reaction, 5) < LowerPlasticLimit)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the limit that was crossed, and 0 (not the reaction) when inside. With limits of
        /// 10 and -10, a reaction of 12 gives 10, -15 gives -10 and 5 gives 0. No rounding is
        /// applied here, unlike IsWithinPlasticLimit.
        /// </summary>
        internal double GetPlasticReaction(double reaction)
        {
            if (reaction > UpperPlasticLimit)
            {
                return UpperPlasticLimit;
            }

            if (reaction < LowerPlasticLimit)
            {
                return LowerPlasticLimit;
            }

            return 0;
        }

        /// <summary>
        /// The sign of the reaction picks the limit, so the factor is non-negative: with a lower
        /// limit of -20 a reaction of -30 gives 1.5, and with an upper limit of 10 a reaction of 5
        /// gives 0.5. A zero reaction gives 0, even with an infinite upper limit.
        /// </summary>
        internal double GetPlasticExceedanceFactor(double reaction)
        {
            double exceedanceFactor;

            if (reaction < 0)
            {
                exceedanceFactor = reaction / LowerPlasticLimit;
            }
            else if (reaction > 0)
            {
                exceedanceFactor = reaction / UpperPlasticLimit;
            }
            else
            {
                exceedanceFactor = reaction / UpperPlasticLimit;
            }

            return exceedanceFactor;
        }
    }
}
