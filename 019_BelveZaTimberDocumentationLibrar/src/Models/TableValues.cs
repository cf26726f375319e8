/*
 * Writes label/value string pairs into two adjacent table columns, pair i into row i, starting at
 * the column given to the constructor.
 */
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace BelveZa.Timber.Documentation.Library.Models;

internal class TableValues(int columnIndexValue1) : List<(string, string)>
{
    internal int ColumnIndexValue1 { get; set; } = columnIndexValue1;
    internal void InsertValuesInTable(Table table)
    {
        for (int index = 0; index < Count; index++)
        {
            // Rows are only appended when the list outgrows the table, so afterwards the table has
            // at least Count rows.
            if (index >= table.Rows.Count)
                table.AddRow();
            var value = this[index];
            var value1 = value.Item1;
            var value2 = value.Item2;

            table.Rows[index].Cells[ColumnIndexValue1].Add(
                new CustomParagraph(value1).Paragraph);

            table.Rows[index].Cells[ColumnIndexValue1+1].Add(
                new CustomParagraph(value2).Paragraph);
        }
    }
}
