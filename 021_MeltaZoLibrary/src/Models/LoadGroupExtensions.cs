/*
 * Groups and splits load groups by comparing their load case types through short descriptions
 * rather than exact enum equality.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace MeltaZo.Library.Models
{
    internal static class LoadGroupExtensions
    {
        /// <summary>
        /// Keeps the first load case type met for each short description, in order of first
        /// appearance, so types sharing one short description collapse to a single entry.
        /// </summary>
        internal static List<LoadCaseType> DistinctByShortDescription(this IEnumerable<LoadGroup> loadGroups)
        {
            return loadGroups
                .Select(item => item.LoadCaseType)
                .GroupBy(lct => lct.ShortDescriptionString())
                .Select(g => g.First())
                .ToList();
        }

        /// <summary>
        /// Both results are deferred queries over the same source and are re-run on each
        /// enumeration. Each group lands in exactly one of the two.
        /// </summary>
        internal static (IEnumerable<LoadGroup> MainLoadGroups, IEnumerable<LoadGroup> AccompanyingLoadGroups) Divide(this IEnumerable<LoadGroup> loadGroups, LoadCaseType mainLoadCaseType)
        {
            var mainLoadGroups = loadGroups.Where(item => item.LoadCaseType.EqualShortDescription(mainLoadCaseType));
            var accompanyingLoadGroups = loadGroups.Where(item => !item.LoadCaseType.EqualShortDescription(mainLoadCaseType));

            return (mainLoadGroups, accompanyingLoadGroups);
        }

        /// <summary>
        /// Sorting a bool key descending puts LiveLoadCategoryE groups first. The stable sort keeps
        /// input order otherwise, and an empty input throws from First.
        /// </summary>
        internal static LoadGroup GetPrimaryMainLoadGroup(this IEnumerable<LoadGroup> mainLoadGroups)
        {
            return mainLoadGroups.OrderByDescending(item => item.LoadCaseType == LoadCaseType.LiveLoadCategoryE).First();
        }
    }
}
