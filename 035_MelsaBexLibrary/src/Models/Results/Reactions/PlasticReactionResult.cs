/*
 * A reaction result whose support condition is plastic. Its plastic checks pass the stored
 * reaction to that condition.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Models.Results.Reactions
{
    public class PlasticReactionResult : ReactionResult
    {
        internal PlasticReactionResult(PlasticCondition supportCondition, double reaction, DegreeOfFreedom degreeOfFreedom) : 
            base(supportCondition, reaction, degreeOfFreedom)
        {
            SupportCondition = supportCondition ?? throw new ArgumentNullException(nameof(supportCondition));
        }

        /// <summary>
        /// Hides the base property with the plastic-typed view of the same condition object, so the
        /// plastic methods can be called without a cast.
        /// </summary>
        public new PlasticCondition SupportCondition { get; }

        internal double GetPlasticExceedanceFactor()
        {
            return SupportCondition.GetPlasticExceedanceFactor(Reaction);
        }
        internal double GetPlasticReaction()
        {
            return SupportCondition.GetPlasticReaction(Reaction);
        }

        internal bool IsWithinPlasticLimit()
        {
            return SupportCondition.IsWithinPlasticLimit(Reaction);
        }
    }
}
