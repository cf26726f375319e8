/*
 * Stores one support reaction value together with its support condition and degree of freedom, and
 * derives its load type from the condition.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Models.Results.Reactions
{
    public class ReactionResult
    {
        internal ReactionResult(SupportCondition supportCondition, double reaction, DegreeOfFreedom degreeOfFreedom)
        {
            SupportCondition = supportCondition ?? throw new ArgumentNullException(nameof(supportCondition));
            DegreeOfFreedom = degreeOfFreedom ?? throw new ArgumentNullException(nameof(degreeOfFreedom));
            // NaN, both infinities and the exact extremes of the double range are all rejected, so
            // every stored reaction is finite.
            if (double.IsNaN(reaction) || reaction <= double.MinValue || reaction >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(reaction));

            Reaction = reaction;
            // The type comes from the support condition's degree of freedom, not from the
            // degreeOfFreedom argument.
            Type = supportCondition.DegreeOfFreedom.Type.ConvertToCorrespondingLoadType();
        }   
            
        public SupportCondition SupportCondition { get; }

        public double Reaction { get; }

        public LoadType Type { get; }

        internal DegreeOfFreedom DegreeOfFreedom { get;  }
    }
}
