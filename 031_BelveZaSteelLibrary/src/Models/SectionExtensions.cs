/*
 * Counts distinct sections, comparing by Id when every section has one and otherwise by the
 * sections' own equality, so a single null Id switches all comparisons to equality.
 */
namespace BelveZa.Steel.Library.Models;

public static class SectionExtensions
{
    public static int DistinctNumberOfSections(this IEnumerable<Section> sections)
    {
        if (sections.All(item => item.Id != null))
        {
            var sectionIds = sections.Select(item => item.Id).Distinct();
            return sectionIds.Count();
        }
        else
        {
            return sections.Distinct().Count();
        }
    }
}
