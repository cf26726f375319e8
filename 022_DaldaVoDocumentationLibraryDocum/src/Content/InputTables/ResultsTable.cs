/*
 * Builds the results tables, choosing the layout from the row types. When every row is a load
 * combination result, GetResultsTableDataLC lays out three columns: combination, type and design
 * check. The latter two columns can stack extra results inside one row. Any other input goes
 * through GetResultsTableDataALL with two columns. Both paths hand rows to
 * TableDataFactory.CreateTableDataWithMaxHeight. Only the first returned table gets the "Results"
 * heading. Design check text is coloured through GetColor, which accepts only three colour names.
 */
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Results;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using System;
using MigraDocCore.DocumentObjectModel;

#nullable enable

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables
{
    internal class ResultsTable
    {
        /// <summary>
        /// Shared style instance for fonts and line height in the height estimates.
        /// </summary>
        private readonly StyleService _styleService = StyleService.GetInstance();

        private string heading = "Results";

        internal List<TableData>? GetTableData(IEnumerable<ResultsTableRowModel>? input)
        {
            var data = new List<TableData>();


            // All three conditions must hold for the three-column layout; a mix of row types, an
            // empty sequence or null input falls to the two-column path.
            if (input != null && input.Any() && input.All(item => item is LoadCombinationResultsTableRowModel))
            {
                // A new PDFUnitService is passed to the factory, but neither lambda reads it; the
                // result tables contain no unit-converted values.
                data = TableDataFactory.CreateTableDataWithMaxHeight(input.OfType<LoadCombinationResultsTableRowModel>(), new PDFUnitService(), (rows, svc) => GetResultsTableDataLC(rows));
            }
            else
            {
                data = TableDataFactory.CreateTableDataWithMaxHeight(input, new PDFUnitService(), (rows, svc) => GetResultsTableDataALL(rows));
            }



            // Only the first table of the returned list carries the heading.
            if (data.Any()) data.First().Heading = heading;

            return data;
        }        
        /// <summary>
        /// Two-column layout of type and design check with no wrap estimate.
        /// </summary>
        internal TableData GetResultsTableDataALL(IEnumerable<ResultsTableRowModel> results)
        {
            double TypeMaxLeftText = 3;

            var columnWidths = new[] { TypeMaxLeftText, 5 };

            // define table columns and format         
            var table = TableFactory.SetupStandardInputTable(columnWidths);
            // Header
            table.Rows[0].Cells[0].AddParagraph("Type");
            table.Rows[0].Cells[1].AddParagraph("Design Check");

            // rows
            foreach (var item in results)
            {
                var row = table.AddRow();
                row.Cells[0].AddParagraph(item.Type);
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                // The design check text gets its colour from the row's colour name; a name
                // GetColor does not know throws while the table is being built.
                row.Cells[1].AddParagraph().AddFormattedText(item.DesignCheck).Color = GetColor(item.DesignCheckColor);
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
            }

            // Every row, header included, counts as exactly one line. Example: header plus four
            // rows gives 5 lines and 6 paddings.
            double totalHeight = table.Rows.Count * _styleService.GetNormalStyleLineHeight() + (table.Rows.Count + 1) * Constants.LineHeightPadding;
            var data = new TableData
            {
                Table = table,
                TotalHeight = totalHeight
            };
            return data;
        }
        /// <summary>
        /// Three-column layout. Each combination is one table row, with any additional results
        /// stacked as extra paragraphs in its type and design check cells.
        /// </summary>
        internal TableData GetResultsTableDataLC(IEnumerable<LoadCombinationResultsTableRowModel> results)
        {
            int LineNumberCounter = 0;
            // The left and right widths double as the widths for the wrap estimates of the
            // combination name and the design check text.
            double LoadCaseMaxLeftText = 3.5;
            double LoadCaseMaxRighttext = 2.9;
            var columnWidths = new[] { LoadCaseMaxLeftText, 1.6, LoadCaseMaxRighttext};

            // define table columns and format         
            var table = TableFactory.SetupStandardInputTable(columnWidths);
            // Header
            table.Rows[0].Cells[0].AddParagraph("Load Combination");
            table.Rows[0].Cells[1].AddParagraph("Type");
            table.Rows[0].Cells[2].AddParagraph("Design Check");
            // The header row counts as one line.
            LineNumberCounter++;

            // rows
            foreach (var item in results)
            {
                var row = table.AddRow();
                row.Cells[0].AddParagraph(item.LoadCombination.InsertSoftHyphensSmart(maxWordSize: 8));                
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                row.Cells[1].AddParagraph(item.Type);
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                row.Cells[2].AddParagraph().AddFormattedText(item.DesignCheck).Color = GetColor(item.DesignCheckColor);
                row.Cells[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;

                // Wrapping is estimated for the combination name and the design check text; the
                // type column is not estimated.
                var numberOfLinesLeft = _styleService.GetEstimatedNumberOfLinesFromCm(LoadCaseMaxLeftText, item.LoadCombination, _styleService.GetNormalStyleFont);
                var numberOfLinesRight = _styleService.GetEstimatedNumberOfLinesFromCm(LoadCaseMaxRighttext, item.DesignCheck, _styleService.GetNormalStyleFont);
                // Additional results stay inside the same table row rather than adding rows, so
                // Rows.Count in the padding term counts each combination once.
                foreach (var additionalrow in item.AdditionalResultsTableRowModels)
                {
                    row.Cells[1].Add(new CustomParagraph(additionalrow.Type, null).Paragraph);
                    row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                    row.Cells[2].AddParagraph().AddFormattedText(additionalrow.DesignCheck).Color = GetColor(additionalrow.DesignCheckColor);
                    row.Cells[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                    // Each additional design check adds its own estimated lines to the right-hand
                    // total.
                    numberOfLinesRight += _styleService.GetEstimatedNumberOfLinesFromCm(LoadCaseMaxRighttext, additionalrow.DesignCheck, _styleService.GetNormalStyleFont);

                }
                // The taller side decides the row's height. Example: a name wrapping to 2 lines
                // next to a check of 1 line plus two one-line additional checks gives max(2, 3) =
                // 3 lines.
                LineNumberCounter += Math.Max(numberOfLinesLeft, numberOfLinesRight);
            }

            var totalHeight = LineNumberCounter * _styleService.GetNormalStyleLineHeight() + (table.Rows.Count + 1) * Constants.LineHeightPadding;

            var data = new TableData
            {
                Table = table,
                TotalHeight = totalHeight
            };

            return data;
        }

        /// <summary>
        /// Matches the exact, case-sensitive names Red, Green and Black to MigraDoc colours. Any
        /// other value, including null, reaches the discard arm and throws.
        /// </summary>
        private Color GetColor(string colorstring)
        {
            return colorstring switch
            {
                "Red" => Colors.Red,
                "Green" => Colors.Green,
                "Black" => Colors.Black,
                _ => throw new Exception(),
            };
        }
    }
}
