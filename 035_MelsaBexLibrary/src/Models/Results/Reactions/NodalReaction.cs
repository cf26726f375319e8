/*
 * Collects the reaction results at one nodal support and looks up a single reaction value by its
 * load type.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Models.Results.Reactions
{
    public class NodalReaction
    {
        internal NodalReaction(NodalSupport nodalSupport, IEnumerable<ReactionResult> reactionResult)
        {
            NodalSupport = nodalSupport ?? throw new ArgumentNullException(nameof(nodalSupport));
            ReactionResults = reactionResult.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(reactionResult));
        }

        public NodalSupport NodalSupport { get; }

        public IReadOnlyList<ReactionResult> ReactionResults { get; }

        public double GetReaction(LoadType type)
        {
            var degreeOfFreedomType = type.ConvertToCorrespondingDegreeOfFreedomType();

            // Returns the first result whose load type matches. If none matches, First throws
            // InvalidOperationException.
            return ReactionResults.Where(item => item.Type == type).First().Reaction;
        }
    }
}
