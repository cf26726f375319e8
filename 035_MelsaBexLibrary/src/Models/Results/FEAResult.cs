/*
 * Holds the outcome of one solve: a reaction for each nodal support and a result for each element.
 * Each lookup returns the first entry matching the given element or support, or null when none
 * matches.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Results.Reactions;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Models.Results
{
    public class FEAResult
    {
        internal FEAResult(IEnumerable<NodalReaction> nodalReactions, IEnumerable<ElementResult> elementResults)
        {
            NodalReactions = nodalReactions ?? throw new ArgumentNullException(nameof(nodalReactions));
            ElementResults = elementResults ?? throw new ArgumentNullException(nameof(elementResults));
        }

        public IEnumerable<NodalReaction> NodalReactions { get; }

        public IEnumerable<ElementResult> ElementResults { get; }

        /// <summary>
        /// Compares with ==, and a miss returns null rather than throwing.
        /// </summary>
        public ElementResult GetElementResult(Element element)
        {
            return ElementResults.FirstOrDefault(item => item.Element == element);
        }
        public NodalReaction GetReaction(NodalSupport nodalSupport)
        {
            return NodalReactions.FirstOrDefault(item => item.NodalSupport == nodalSupport);
        }
    }
}
