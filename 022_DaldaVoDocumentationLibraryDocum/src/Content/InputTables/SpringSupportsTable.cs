/*
 * Builds the spring support table from supports sorted by location. Each row shows the x position
 * in the current display unit, the support type and the stiffness string, and the result carries
 * an estimated height for layout.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables
{
    internal class SpringSupportsTable
    {
        private readonly StyleService _styleService = StyleService.GetInstance();

        /// <summary>
        /// The heading is set to an empty string for this table, unlike the other input tables.
        /// </summary>
        private string heading = "";

        /// <summary>
        /// Returns null for null or empty input instead of a header-only table.
        /// </summary>
        internal TableData GetTableData(IEnumerable<SpringSupportTableRowModel> input, PDFUnitService unitService)
        {
            return (input != null && input.Any())
                ? GetSupportsTableData(input, unitService)
                : null;
        }

        internal TableData GetSupportsTableData(IEnumerable<SpringSupportTableRowModel> supports, PDFUnitService unitService)
        {
            // Rows appear in ascending Location; OrderBy is deferred and runs when the loop below
            // enumerates it.
            supports = supports.OrderBy(item => item.Location);
            double[] cols = { 2, 2, 4 };
            var dataTable = TableFactory.SetupStandardInputTable(cols);

            // The x header and every location go through the same XAxesConverter, so the unit
            // shown in the header matches the values.
            dataTable.Rows[0].Cells[0].AddParagraph("x [" + unitService.XAxesConverter.DisplayUnit + "]");
            dataTable.Rows[0].Cells[1].AddParagraph("Type");
            dataTable.Rows[0].Cells[2].AddParagraph("Spring Stiffness");

            foreach (SpringSupportTableRowModel support in supports)
            {
                Row row = dataTable.AddRow();
                row.Cells[0].AddParagraph(unitService.XAxesConverter.GetDisplayString(support.Location));
                row.Cells[0].Format.Alignment = ParagraphAlignment.Right;

                row.Cells[1].Add(new CustomParagraph(support.SupportDirection).Paragraph);
                row.Cells[1].Format.Alignment = ParagraphAlignment.Left;

                row.Cells[2].AddParagraph(support.SpringStiffness);
                row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
            }

            // Counts one line per row plus padding at each row boundary: three supports give four
            // rows, so 4 × lineHeight + 5 × LineHeightPadding.
            double tableHeight = (dataTable.Rows.Count * (_styleService.GetNormalStyleLineHeight())) + ((dataTable.Rows.Count + 1) * Constants.LineHeightPadding);

            TableData tableData = new TableData() { Table = dataTable, Heading = heading, TotalHeight = tableHeight };
            return tableData;
        }
    }
}
