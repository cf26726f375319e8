/*
 * Ties a set of support conditions to one node and checks them when it is constructed. It reports
 * one reaction per condition from a global reaction vector. It also lists which of its degrees of
 * freedom count as fixed, and IEnumarableExtensions combines these lists across supports.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Results.Reactions;

namespace MelsaBex.Library.Models.Supports
{
    public class NodalSupport
    {
        internal NodalSupport(Node node, IEnumerable<SupportCondition> supportConditions)
        {
            Node = node ?? throw new ArgumentNullException(nameof(node));
            SupportConditions = supportConditions.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(supportConditions));

            // Rules enforced here: at least one condition, every condition on this node, none on a
            // released degree of freedom, and at most one condition per degree-of-freedom type.
            // Each violation throws a plain Exception.
            if (!supportConditions.Any())
            { throw new Exception("No support conditions set"); }
            if (supportConditions.Any(item => item.DegreeOfFreedom.Node != Node))
            { throw new Exception("Invalid degree of freedom"); }
            if (supportConditions.Any(item => item.DegreeOfFreedom.Released))
            { throw new Exception("Invalid degree of freedom"); }

            foreach (var supportCondition in supportConditions)
            {
                if (supportConditions.Where(item => item.DegreeOfFreedom.Type == supportCondition.DegreeOfFreedom.Type).Count() > 1)
                    throw new Exception("More than one supportcondition set at the same node");
            }
        }

        public Node Node { get; private set; }
        public IReadOnlyList<SupportCondition> SupportConditions { get; }

        /// <summary>
        /// Produces one reaction result per condition, in the order of SupportConditions.
        /// </summary>
        internal NodalReaction GetResult(FEAVector reactionVector)
        {
            var reactionResults = new List<ReactionResult>();
            foreach (var condition in SupportConditions)
            {
                reactionResults.Add(condition.GetResult(reactionVector));
            }
            return new NodalReaction(this, reactionResults);
        }

        internal IEnumerable<DegreeOfFreedom> GetFixedDegreesOfFreedom()
        {
            var fixedItems = new List<DegreeOfFreedom>();
            foreach (var condition in SupportConditions)
            {
                // Only these two condition kinds count as fixed, and any other SupportCondition is
                // left out.
                if (condition is FixedCondition || condition is FixedPlasticCondition)
                {
                    fixedItems.Add(condition.DegreeOfFreedom);
                }
            }
            return fixedItems.AsReadOnly();
        }
    }
}
