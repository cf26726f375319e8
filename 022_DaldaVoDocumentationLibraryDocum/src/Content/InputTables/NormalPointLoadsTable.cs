/*
 * Builds the table of axial point loads. Each row holds the load case, the x position, the normal
 * force N and the eccentricities about z and y, each converted by its matching unit converter.
 * GetTableData sorts the input by location. It then hands the sorted rows and
 * GetNormalPointLoadsTableData, as the builder, to TableDataFactory.CreateTableDataWithMaxHeight,
 * which returns the list of TableData. The builder fills one table and estimates its height from
 * the wrapped load case names.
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
    internal class NormalPointLoadsTable
    {
        private readonly StyleService _styleService = StyleService.GetInstance();

        internal List<TableData>? GetTableData(IEnumerable<NormalPointLoadTableRowModel>? input, PDFUnitService unitService)
        {
            // Ordering uses the SI location value, so rows follow the position along the member. A
            // null input stays null and is passed to the factory unchanged.
            var data = input?.OrderBy(item => item.Location);
            var data2 = TableDataFactory.CreateTableDataWithMaxHeight(data, unitService, GetNormalPointLoadsTableData);
            return data2;
        }

        /// <summary>
        /// Receives rows already ordered by GetTableData; the height it returns is an estimate
        /// built from line counts, not a measured layout.
        /// </summary>
        internal TableData GetNormalPointLoadsTableData(IEnumerable<NormalPointLoadTableRowModel> pointLoads, PDFUnitService unitService)
        {
            int LineNumberCounter = 0;
            // Width of the load case column, reused as the width for the wrap estimate so both
            // agree; the four numeric columns are 1.5 each.
            double LoadCaseMaxLeftText = 2;

            var columnWidths = new[] { LoadCaseMaxLeftText, 1.5, 1.5, 1.5, 1.5  };

            // define table columns and format         
            var table = TableFactory.SetupStandardInputTable(columnWidths);

            // Header
            table.Rows[0].Cells[0].AddParagraph("Load Case");
            table.Rows[0].Cells[1].AddParagraph($"x [{unitService.XAxesConverter.DisplayUnit}]");
            table.Rows[0].Cells[2].AddParagraph($"N [{unitService.ForceConverter.DisplayUnit}]");
            // The eccentricity headers are built through CustomParagraph with a subscript-style
            // label, unlike the plain AddParagraph headers beside them.
            table.Rows[0].Cells[3].Add(new CustomParagraph($"e_{{z}} [{unitService.GeometryConverter.DisplayUnit}]", null).Paragraph);
            table.Rows[0].Cells[4].Add(new CustomParagraph($"e_{{y}} [{unitService.GeometryConverter.DisplayUnit}]", null).Paragraph);
            // The header row counts as one line in the height estimate.
            LineNumberCounter++;

            foreach (var item in pointLoads!)
            {
                MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
                // Only the load case text is estimated for wrapping; the numeric cells are treated
                // as fitting on one line.
                var numberOfLines = _styleService.GetEstimatedNumberOfLinesFromCm(LoadCaseMaxLeftText, item.LoadCase, _styleService.GetNormalStyleFont);
                row.Cells[0].AddParagraph(item.LoadCase.InsertSoftHyphensSmart(maxWordSize: 8));
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                row.Cells[1].AddParagraph(unitService.XAxesConverter.GetDisplayString(siValue: item.Location));
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                row.Cells[2].AddParagraph(unitService.ForceConverter.GetDisplayString(siValue: item.NormalLoad));
                row.Cells[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                row.Cells[3].AddParagraph(unitService.GeometryConverter.GetDisplayString(siValue: item.StrongAxisEccentricity));
                row.Cells[3].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                row.Cells[4].AddParagraph(unitService.GeometryConverter.GetDisplayString(siValue: item.WeakAxisEccentricity));
                row.Cells[4].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;

                // A row counts at least one line, even when the estimate for its load case is 0.
                LineNumberCounter += Math.Max(numberOfLines, 1);
            }


            // Example: two rows, one of which wraps to 2 lines, give 1 + 1 + 2 = 4 lines. If the
            // table then holds those three rows, 4 paddings are added.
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
