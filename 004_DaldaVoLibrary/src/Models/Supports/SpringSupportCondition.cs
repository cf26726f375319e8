/*
 * A support condition of the Spring type that carries a stiffness set only in the constructor. The
 * constructor throws ArgumentException unless the value is positive, not NaN and below
 * double.MaxValue.
 */
using DaldaVo.Library.Models.Enums;
using System;

namespace DaldaVo.Library.Models.Supports
{
    public class SpringSupportCondition : SupportCondition
    {
        public SpringSupportCondition(double springStiffness) : base(SupportConditionType.Spring)
        {
            if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue)
                throw new ArgumentException($"'{springStiffness}' is not a valid input", nameof(springStiffness));
            SpringStiffness = springStiffness;
        }

        public double SpringStiffness { get; }
    }
}
