/*
 * Provides two table presets: a bordered input table with a light-gray first row, and a borderless
 * equation table. Borders, columns and rows come from extension methods.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Extensions;

namespace EvmeLia.Migradoc.Library.Factories
{
    public static class TableFactory
    {
        public static Table SetupStandardInputTable(double[] columnwidths)
        {
            var table = new Table();
            table.SetupTableBorders();
            table.CreateTableColumns(columnwidths, ParagraphAlignment.Center);
            table.AddRowsWithIndent();
            // Rows[0] only exists if AddRowsWithIndent added at least one row; otherwise this
            // indexing fails.
            table.Rows[0].Shading.Color = Colors.LightGray;

            return table;
        }

        /// <summary>
        /// KeepTogether asks MigraDoc not to split the table across pages. Width 0 removes the
        /// borders.
        /// </summary>
        public static Table SetupStandardDesignEquationTable(double[] columnwidths)
        {
            //Table columns
            var table = new Table()
            {
                Borders = { Width = 0 },
                KeepTogether = true,         
            };

            table.CreateTableColumns(columnwidths, ParagraphAlignment.Center);

            return table;
        }
    }
}
