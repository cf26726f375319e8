using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace BelveZa.Concrete.Documentation.Library.Extensions;

/// <summary>
/// Adds table rows whose two texts are written as custom paragraphs, so "_{...}" prints as a subscript.
/// </summary>
internal static class TableExtensions
{
    internal static Row AddTableRowWithCustomTextLeftLeft(this Table table, string text1, string text2)
    {
        return table.AddTableRowWithTextLeftLeft(new CustomParagraph(text1).Paragraph, new CustomParagraph(text2).Paragraph);
    }
}
