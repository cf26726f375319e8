/*
 * Gathers the fixed degrees of freedom of all supports into one read-only list, in support order
 * and then condition order; duplicates across supports are kept.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Supports
{
    internal static class IEnumarableExtensions
    {
        internal static IReadOnlyList<DegreeOfFreedom> GetFixedDegreesOfFreedom(this IEnumerable<NodalSupport> nodalSupports)
        {
            var fixedItems = new List<DegreeOfFreedom>();
            foreach (var nodalSupport in nodalSupports)
            {
                fixedItems.AddRange(nodalSupport.GetFixedDegreesOfFreedom());
            }
            return fixedItems.AsReadOnly();
        }
    }
}
