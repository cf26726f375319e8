/*
 * Support condition with a linear spring and no plastic limits. The stiffness must be finite and
 * strictly positive, so NaN, zero, negative values, double.MaxValue and +infinity throw
 * ArgumentException.
 */
using MelsaBex.Library.FEA;
using System;

namespace MelsaBex.Library.Models.Supports
{
    public class SpringCondition : SupportCondition, ISpringCondition
    {
        internal SpringCondition(DegreeOfFreedom degreeOfFreedom, double springStiffness)
            : base(degreeOfFreedom)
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
