/*
 * Builds the load-case input table and estimates its printed height. The table has two columns:
 * each load case and its self weight, converted to the display unit. GetTableData is the entry
 * point and returns null for a null or empty sequence. Otherwise GetLoadCaseTableData sorts the
 * rows by load case name and adds one table row per case. It also sums the estimated text lines to
 * compute the height stored in the returned TableData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using GarveZa;

#nullable enable

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables
{
    internal class LoadCasesTable
    {
        /// <summary>
        /// Shared style instance that supplies the font and line height used in the height
        /// estimate.
        /// </summary>
        private readonly StyleService _styleService = StyleService.GetInstance();

        internal TableData? GetTableData(IEnumerable<LoadTableRowModel>? input, PDFUnitService unitService)
        {
            // Only a non-null sequence with at least one element produces a table; callers must
            // handle the null result.
            if (input != null && input.Any())
            {
                var tableData = GetLoadCaseTableData(input, unitService);
                return tableData;
            }

            return null;
        }

        internal TableData GetLoadCaseTableData(IEnumerable<LoadTableRowModel> Loads, PDFUnitService unitService)
        {
            // Starts at zero, gains one line for the header and then each data row's estimated
            // line count.
            int LineNumberCounter = 0;
            // Rows are ordered by load case name using the default string comparer.
            Loads = Loads.OrderBy(item => item.LoadCase);

            // Width of the load case column. It is reused as the width for the wrap estimate, so
            // the estimated line count matches the column the text sits in.
            double LoadCaseMaxLeftText = 4;

            var columnWidths = new[] { LoadCaseMaxLeftText, 4.0 };

            // define table columns and format         
            var table = TableFactory.SetupStandardInputTable(columnWidths);

            // Header
            table.Rows[0].Cells[0].AddParagraph("Load Case");
            table.Rows[0].Cells[1].Add(new CustomParagraph($"Self Weight [{unitService.DistributedForceConverter.DisplayUnit}]", null).Paragraph);
            LineNumberCounter++;

            foreach (var item in Loads)
            {
                MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
                var numberOfLines = _styleService.GetEstimatedNumberOfLinesFromCm(LoadCaseMaxLeftText, item.LoadCase, _styleService.GetNormalStyleFont);
                row.Cells[0].AddParagraph(item.LoadCase.InsertSoftHyphensSmart(maxWordSize: 8));
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                row.Cells[1].AddParagraph(unitService.DistributedForceConverter.GetDisplayString(siValue: item.NormalLoad));
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;

                // Counts at least one line per row, so an estimate of 0 still reserves a line of
                // height.
                LineNumberCounter += Math.Max(numberOfLines, 1);
            }

            // Height is text lines times line height, plus one padding per table row and one more.
            // Example: header plus three single-line cases gives 4 lines; if the table holds those
            // four rows, 5 paddings are added.
            double totalHeight = LineNumberCounter * _styleService.GetNormalStyleLineHeight() + (table.Rows.Count + 1) * Constants.LineHeightPadding;
            var data = new TableData
            {
                Table = table,
                TotalHeight = totalHeight
            };
            return data;
        }
    }
}
