/*
 * Adds one row to a MigraDoc table and fills up to six of its cells from optional paragraphs,
 * left-aligned and vertically centred.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Timber.Documentation.Library.Models;
using BelveZa.Timber.Documentation.Library.Services;

namespace BelveZa.Timber.Documentation.Library.Extensions;


internal static class TableExtensions
{
        /// <summary>
        /// Returns the new row even when every paragraph is null, which leaves the row empty. Cells
        /// are filled in index order from 0 to 5.
        /// </summary>
        internal static Row AddTableRowWithTextLeft(this Table table, Paragraph? paragraph0 = null, Paragraph? paragraph1 = null,
            Paragraph? paragraph2 = null, Paragraph? paragraph3 = null,
            Paragraph? paragraph4 = null, Paragraph? paragraph5 = null)
        {
            Table tbl = table;
            Row row = tbl.AddRow();
            Row r = row;

            void AddColumn(int cellIndex, Paragraph? paragraph)
            {
                // A null paragraph leaves its cell empty, and an index at or past the table's
                // column count is skipped. With 4 columns, paragraph4 and paragraph5 are dropped.
                if (paragraph is not null && cellIndex < tbl.Columns.Count)
                {
                    r.Cells[cellIndex].Add(paragraph);
                    r.Cells[cellIndex].Format.Alignment = ParagraphAlignment.Left;
                    r.Cells[cellIndex].VerticalAlignment = VerticalAlignment.Center;
                }
            }

            AddColumn(0, paragraph0);
            AddColumn(1, paragraph1);
            AddColumn(2, paragraph2);
            AddColumn(3, paragraph3);
            AddColumn(4, paragraph4);
            AddColumn(5, paragraph5);
            return row;
        }
}
