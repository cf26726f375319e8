/*
 * Adds section helpers that append a list of tables and add a paragraph only when its text has
 * visible characters.
 */
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace EvmeLia.Migradoc.Standard.Library.Extensions;

public static class SectionExtensions
{
    public static void Add(this Section section, List<Table> tables)
    {
        // A null section or null list does nothing instead of throwing, and the tables are
        // appended in list order.
        if (tables != null && section != null)
        {
            foreach (Table summaryTable in tables)
            {
                section.Add(summaryTable);
            }
        }
    }

    public static Paragraph AddParagraphNotEmpty(this Section section, string paragraphText, string style)
    {
        // Returns null for null, empty or whitespace-only text, so callers that use the result
        // must handle null.
        if (!string.IsNullOrWhiteSpace(paragraphText))
            return section.AddParagraph(paragraphText, style);
        else
            return null;
    }
}
