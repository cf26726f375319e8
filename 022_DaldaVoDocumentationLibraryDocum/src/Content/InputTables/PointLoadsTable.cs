/*
 * Builds the table of point loads. Each row holds the load case, the x position, two forces and
 * two bending moments, each converted by its matching unit converter. GetTableData sorts the input
 * by location. It passes the sorted rows and GetPointLoadsTableData, as the builder, to
 * TableDataFactory.CreateTableDataWithMaxHeight and returns the resulting list. The builder fills
 * one table and returns it with a height estimated from header lines and the wrapped load case
 * names.
 */
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using System;
using GarveZa;

#nullable enable

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables
{
    internal class PointLoadsTable
    {
        private readonly StyleService _styleService = StyleService.GetInstance();

        internal List<TableData>? GetTableData(IEnumerable<PointLoadTableRowModel>? input, PDFUnitService unitService)
        {
            // Ordering uses the SI location value; a null input stays null and goes to the factory
            // unchanged.
            var data = input?.OrderBy(item => item.Location);
            var data2 = TableDataFactory.CreateTableDataWithMaxHeight(data, unitService, GetPointLoadsTableData);
            return data2;
        }

        /// <summary>
        /// Expects rows already ordered by GetTableData.
        /// </summary>
        internal TableData GetPointLoadsTableData(IEnumerable<PointLoadTableRowModel> pointLoads, PDFUnitService unitService)
        {
            int LineNumberCounter = 0;
            double LoadCaseMaxLeftText = 2;

            // A 2-unit load case column followed by five numeric columns of 1.2 each; the first
            // width is also used for the wrap estimate.
            var columnWidths = new[] { LoadCaseMaxLeftText, 1.2,1.2,1.2,1.2,1.2 };

            // define table columns and format         
            var table = TableFactory.SetupStandardInputTable(columnWidths);

            // Header
            table.Rows[0].Cells[0].AddParagraph("Load Case");
            table.Rows[0].Cells[1].AddParagraph($"x [{unitService.XAxesConverter.DisplayUnit}]");
            // The force and moment headers are built through CustomParagraph with subscript-style
            // labels.
            table.Rows[0].Cells[2].Add(new CustomParagraph($"F_{{z}} [{unitService.ForceConverter.DisplayUnit}]", null).Paragraph);
            table.Rows[0].Cells[3].Add(new CustomParagraph($"F_{{y}} [{unitService.ForceConverter.DisplayUnit}]", null).Paragraph);
            table.Rows[0].Cells[4].Add(new CustomParagraph($"M_{{z}} [{unitService.BendingMomentConverter.DisplayUnit}]", null).Paragraph);
            table.Rows[0].Cells[5].Add(new CustomParagraph($"M_{{y}} [{unitService.BendingMomentConverter.DisplayUnit}]", null).Paragraph);
            // Two increments: the header counts as two lines in this table's estimate, where the
            // other input tables count it as one.
            LineNumberCounter++;
            LineNumberCounter++;

            foreach (var item in pointLoads!)
            {
                MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
                // Only the load case text is estimated for wrapping; numeric cells are treated as
                // single lines.
                var numberOfLines = _styleService.GetEstimatedNumberOfLinesFromCm(LoadCaseMaxLeftText, item.LoadCase, _styleService.GetNormalStyleFont);

                row.Cells[0].AddParagraph(item.LoadCase.InsertSoftHyphensSmart(maxWordSize: 8));
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                row.Cells[1].AddParagraph(unitService.XAxesConverter.GetDisplayString(siValue: item.Location));
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                // The strong axis load goes in the F_z column and the weak axis load in the F_y
                // column, both through the force converter.
                row.Cells[2].AddParagraph(unitService.ForceConverter.GetDisplayString(siValue: item.StrongAxisLoad));
                row.Cells[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                row.Cells[3].AddParagraph(unitService.ForceConverter.GetDisplayString(siValue: item.WeakAxisLoad));
                row.Cells[3].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                // Both moment columns use the bending moment converter.
                row.Cells[4].AddParagraph(unitService.BendingMomentConverter.GetDisplayString(siValue: item.WeakAxisMoment));
                row.Cells[4].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                row.Cells[5].AddParagraph(unitService.BendingMomentConverter.GetDisplayString(siValue: item.StrongAxisMoment));
                row.Cells[5].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;


                // A row counts at least one line, even when the estimate is 0.
                LineNumberCounter += Math.Max(numberOfLines, 1);
            }


            // Example: header (2 lines) plus three single-line rows gives 5 lines. If the table
            // holds those four rows, 5 paddings are added.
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
