/*
 * Builds the support conditions table, with one row per support in ascending location. Each row
 * has the x position converted to the display unit and six text columns taken from the support
 * model, and the result includes a height estimate for layout. GetTableData returns null for null
 * or empty input and the full table otherwise.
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
    internal class SupportsTable
    {
        private readonly StyleService _styleService = StyleService.GetInstance();

        private string heading = "Supports";

        internal TableData GetTableData(IEnumerable<SupportTableRowModel> input, PDFUnitService unitService)
        {
            return (input != null && input.Any())
                ? GetSupportsTableData(input, unitService)
                : null;
        }

        internal TableData GetSupportsTableData(IEnumerable<SupportTableRowModel> supports, PDFUnitService unitService)
        {
            supports = supports.OrderBy(item => item.Location);
            // The first column is wider, for the location; six equal columns follow for N, F_{z},
            // F_{y}, M_{y}, M_{z} and M_{x}.
            double[] cols = { 1.4, 1.1, 1.1, 1.1, 1.1, 1.1, 1.1 };
            var dataTable = TableFactory.SetupStandardInputTable(cols);

            dataTable.Rows[0].Cells[0].AddParagraph("x [" + unitService.XAxesConverter.DisplayUnit + "]");
            dataTable.Rows[0].Cells[1].AddParagraph("N");
            // Headers written with an underscore and braces go through CustomParagraph like other
            // formula text in these tables, while N stays a plain paragraph.
            dataTable.Rows[0].Cells[2].Add(new CustomParagraph("F_{z}").Paragraph);
            dataTable.Rows[0].Cells[3].Add(new CustomParagraph("F_{y}").Paragraph);
            dataTable.Rows[0].Cells[4].Add(new CustomParagraph("M_{y}").Paragraph);
            dataTable.Rows[0].Cells[5].Add(new CustomParagraph("M_{z}").Paragraph);
            dataTable.Rows[0].Cells[6].Add(new CustomParagraph("M_{x}").Paragraph);

            // Columns map in header order: ElongationSupport under N, StrongDeflectionSupport
            // under F_{z}, WeakDeflectionSupport under F_{y}, StrongRotationSupport under M_{y},
            // WeakRotationSupport under M_{z} and TorsionSupport under M_{x}. These values are
            // written as given, with no unit conversion.
            foreach (SupportTableRowModel support in supports)
            {
                Row row = dataTable.AddRow();
                row.Cells[0].AddParagraph(unitService.XAxesConverter.GetDisplayString(support.Location));
                row.Cells[0].Format.Alignment = ParagraphAlignment.Right;

                row.Cells[1].AddParagraph(support.ElongationSupport);
                row.Cells[1].Format.Alignment = ParagraphAlignment.Left;

                row.Cells[2].AddParagraph(support.StrongDeflectionSupport);
                row.Cells[2].Format.Alignment = ParagraphAlignment.Left;

                row.Cells[3].AddParagraph(support.WeakDeflectionSupport);
                row.Cells[3].Format.Alignment = ParagraphAlignment.Left;

                row.Cells[4].AddParagraph(support.StrongRotationSupport);
                row.Cells[4].Format.Alignment = ParagraphAlignment.Left;

                row.Cells[5].AddParagraph(support.WeakRotationSupport);
                row.Cells[5].Format.Alignment = ParagraphAlignment.Left;

                row.Cells[6].AddParagraph(support.TorsionSupport);
                row.Cells[6].Format.Alignment = ParagraphAlignment.Left;
            }

            // The height assumes one line per row, so text that wraps in the narrow 1.1 columns is
            // not counted; two supports give 3 × lineHeight + 4 × LineHeightPadding.
            double tableHeight = (dataTable.Rows.Count * (_styleService.GetNormalStyleLineHeight())) + ((dataTable.Rows.Count + 1) * Constants.LineHeightPadding);

            TableData tableData = new TableData() { Table = dataTable, Heading = heading, TotalHeight = tableHeight };
            return tableData;
        }
    }
}
