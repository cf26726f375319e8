/*
 * Holds one line spring's stiffness and the degree-of-freedom type it acts on.
 */
using MelsaBex.Library.Enums;

namespace MelsaBex.Library.Models.Supports
{
    public class LineSpringCondition
    {
        internal LineSpringCondition(double springStiffness, DegreeOfFreedomType degreeOfFreedomType)
        {
            // Zero or negative stiffness is rejected here with ArgumentOutOfRangeException.
            if (springStiffness <= 0) throw new ArgumentOutOfRangeException(nameof(springStiffness), "Spring stiffness must be larger than zero.");
            SpringStiffness = springStiffness;
            DegreeOfFreedomType = degreeOfFreedomType;
        }

        public double SpringStiffness { get; }
        public DegreeOfFreedomType DegreeOfFreedomType { get; }
    }

}
