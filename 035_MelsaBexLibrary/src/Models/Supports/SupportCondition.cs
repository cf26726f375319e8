/*
 * Base for all support conditions, tying each one to a single degree of freedom. GetResult reads
 * the reaction at that degree of freedom from a reaction vector and wraps it in a result;
 * PlasticCondition overrides it to return a plastic result.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Results.Reactions;

namespace MelsaBex.Library.Models.Supports
{
    public abstract class SupportCondition
    {
        internal SupportCondition(DegreeOfFreedom degreeOfFreedom)
        {
            DegreeOfFreedom = degreeOfFreedom;
        }

        public DegreeOfFreedom DegreeOfFreedom { get; }

        internal virtual ReactionResult GetResult(FEAVector reactionVector)
        {
            double reaction = reactionVector[DegreeOfFreedom];
            return new ReactionResult(this, reaction, DegreeOfFreedom);
        }
    }
}
