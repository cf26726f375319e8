/*
 * Adds helpers to a MigraDoc Section: adding a list of tables in order, and adding a paragraph
 * only when its text is not blank.
 */
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace EvmeLia.Migradoc.Library.Extensions
{
    public static class SectionExtensions
    {
        public static void Add(this Section section, List<Table> tables)
        {
            // A null list or a null section makes the call do nothing instead of throwing.
            if (tables != null && section != null)
            {
                foreach (var table in tables)
                {
                    section.Add(table);
                }
            }
        }

        /// <summary>
        /// Returns null for null, empty or whitespace-only text, so callers must check for null
        /// before using the result.
        /// </summary>
        public static Paragraph? AddParagraphNotEmpty(this Section section, string paragraphText, string style)
        {
            if (!string.IsNullOrWhiteSpace(paragraphText))
            {
                return section.AddParagraph(paragraphText, style);
            }

            return null;
        }
    }
}
