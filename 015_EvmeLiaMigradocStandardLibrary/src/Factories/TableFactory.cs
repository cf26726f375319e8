/*
 * Builds two preset tables from column widths in centimetres. One is a bordered input table whose
 * first row is shaded as a header; the other is a borderless table kept together.
 */
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel;
using EvmeLia.Migradoc.Standard.Library.Extensions;

namespace EvmeLia.Migradoc.Standard.Library.Factories;

public static class TableFactory
{
    public static Table SetupStandardInputTable(double[] columnwidths)
    {
        var FactorTable = new Table();

        FactorTable.SetupTableBorders();
        FactorTable.CreateTableColumns(columnwidths, ParagraphAlignment.Center);
        FactorTable.AddRowsWithIndent();

        // Rows[0] is the row AddRowsWithIndent just added, because the new table had no rows
        // before.
        Row headerRow = FactorTable.Rows[0];
        headerRow.Shading.Color = Colors.LightGray;
        return FactorTable;
    }

    public static Table SetupStandardDesignEquationTable(double[] columnwidths)
    {
        var FactorTable = new Table
        {
            Borders = { Width = 0 },
            KeepTogether = true,
        };

        FactorTable.CreateTableColumns(columnwidths, ParagraphAlignment.Center);

        return FactorTable;
    }
}
