/*
 * A degree of freedom that is fixed but has plastic limits; NodalSupport counts it as fixed, and
 * both limits default to infinity, which means unbounded.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Supports
{
    public class FixedPlasticCondition : PlasticCondition
    {
        internal FixedPlasticCondition(DegreeOfFreedom degreeOfFreedom, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
            : base(degreeOfFreedom, upperPlasticLimit, lowerPlasticLimit)
        {
        }
    }
}
