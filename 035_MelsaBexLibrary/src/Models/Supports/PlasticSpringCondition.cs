/*
 * Support condition that combines a spring with plastic limits. The base constructor checks the
 * limits first, so a bad limit throws before the stiffness is examined. The stiffness must be
 * finite and positive: NaN, zero, negative values, double.MaxValue and +infinity are all rejected.
 */
using MelsaBex.Library.FEA;
using System;

namespace MelsaBex.Library.Models.Supports
{
    public class PlasticSpringCondition : PlasticCondition, ISpringCondition
    {
        internal PlasticSpringCondition(DegreeOfFreedom degreeOfFreedom, double springStiffness, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity) : base(degreeOfFreedom, upperPlasticLimit, lowerPlasticLimit)
        {
            if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue)
            {
                throw new ArgumentException($"'{springStiffness}' is not a valid input for {nameof(springStiffness)}", nameof(springStiffness));
            }

            SpringStiffness = springStiffness;
        }

        public double SpringStiffness { get; }
    }
}
