/*
 * Marks one degree of freedom as fully restrained, and NodalSupport counts it as fixed.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Supports
{
    public class FixedCondition : SupportCondition
    {
        internal FixedCondition(DegreeOfFreedom degreeOfFreedom)
            : base(degreeOfFreedom)
        {
        }
    }
}
