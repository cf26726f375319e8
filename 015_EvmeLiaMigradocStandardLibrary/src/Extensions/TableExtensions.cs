/*
 * Helpers for building MigraDocCore tables: defining columns from centimetre widths, adding a
 * first row, setting the border width, and adding rows with left-aligned content or a merged
 * header cell. TableFactory uses the internal methods to set up its standard tables. The row
 * helpers assume the table already has the columns whose cells they index.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace EvmeLia.Migradoc.Standard.Library.Extensions
{
    public static class TableExtensions
    {
        /// <summary>
        /// Needs at least two columns. A null paragraph leaves its cell empty and unformatted.
        /// </summary>
        public static Row AddTableRowWithTextLeftLeft(this Table table, Paragraph paragraph1, Paragraph paragraph2)
        {
            Row row = table.AddRow();

            if (paragraph1 != null)
            {
                row.Cells[0].Add(paragraph1);
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            }

            if (paragraph2 != null)
            {
                row.Cells[1].Add(paragraph2);
                row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
            }

            return row;
        }

        public static Row AddTableRowWithBoldHeaderText(this Table table, string text, string headerStyle, int mergeRight = 0)
        {
            Row row = table.AddRow();
            var paragraph = new Paragraph();
            paragraph.AddText(text);
            paragraph.Style = headerStyle;
            row.Cells[0].Add(paragraph);
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            // MergeRight spans the header cell over that many extra columns, so on a three-column
            // table a value of 2 covers the whole row. The table needs at least mergeRight + 1
            // columns.
            row.Cells[0].MergeRight = mergeRight;

            return row;
        }
        internal static void CreateTableColumns(this Table table, double[] width, ParagraphAlignment pAlignment)
        {
            for (int i = 0; i < width.Length; i++)
            {
                // Each width becomes one column in array order, all with the same alignment; for
                // example {3.0, 5.5} gives columns of 3 cm and 5.5 cm.
                Column temp = table.AddColumn(Unit.FromCentimeter(width[i]));
                temp.Format.Alignment = pAlignment;
            }
        }

        internal static void AddRowsWithIndent(this Table table)
        {
            // Call this only on a table with no rows, because the indents go to Rows[0], which is
            // the row just added only in that case.
            table.AddRow();
            table.Rows[0].Format.LeftIndent = "0.0cm";
            table.Rows[0].Format.RightIndent = "0.0cm";
        }

        internal static void SetupTableBorders(this Table table)
        {
            table.Borders.Width = 0.75;
        }
    }
}
