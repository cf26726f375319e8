/*
 * Builds the distributed-loads input table for the PDF. GetTableData sorts the loads by start
 * location and passes GetDistributedLoadsTableData to the table factory with a height limit of
 * 300; no heading is set. The builder writes six fixed columns: load case, start and end location,
 * normal load with optional eccentricity lines, and the two transverse loads. Loads that vary
 * along their length are shown as two superscripted values by GetValueToDisplay. The builder
 * counts text lines and small note lines to estimate the table height, and adds a legend row when
 * any eccentricity is shown.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables;

/// <summary>
/// Provides functionality to generate distributed loads tables for PDF documentation.
/// </summary>
internal class DistributedLoadsTable
{
    /// <summary>
    /// Shared style service, used for the line height and for estimating how many lines the
    /// load-case text wraps to.
    /// </summary>
    private readonly StyleService _styleService = StyleService.GetInstance();

    internal List<TableData> GetTableData(IEnumerable<DistributedLoadTableRowModel> input, PDFUnitService unitService)
    {
        // With null input, sortedInput stays null and is passed to the factory unchanged.
        var sortedInput = input?.OrderBy(item => item.StartLocation);
        var result = TableDataFactory.CreateTableDataWithMaxHeight(sortedInput, unitService, GetDistributedLoadsTableData, 300);
        return result;
    }

    /// <summary>
    /// Creates a table data structure for distributed loads.
    /// </summary>
    /// <param name="distributedLoads">Collection of distributed load models</param>
    /// <param name="unitService">Unit conversion service</param>
    internal TableData GetDistributedLoadsTableData(IEnumerable<DistributedLoadTableRowModel> distributedLoads, PDFUnitService unitService)
    {
        // rowCounter counts normal-size text lines; noteRows counts the small 6-point lines across
        // the whole table.
        var rowCounter = 0;
        var noteRows = 0;
        // Used both as the first column's width and as the width for the load-case line estimate,
        // so the two stay in step.
        var textWidth = 2;

        // The widths add up to 8.
        double[] columnWidths = [textWidth, 0.9, 0.9, 1.2, 1.5, 1.5];

        var table = TableFactory.SetupStandardInputTable(columnWidths);

        table.Rows[0].Cells[0].AddParagraph("Load Case");
        table.Rows[0].Cells[1].Add(new CustomParagraph($"x_{{1}} [{unitService.XAxesConverter.DisplayUnit}]").Paragraph);
        table.Rows[0].Cells[2].Add(new CustomParagraph($"x_{{2}} [{unitService.XAxesConverter.DisplayUnit}]").Paragraph);
        table.Rows[0].Cells[3].Add(new CustomParagraph($"n [{unitService.DistributedForceConverter.DisplayUnit}]").Paragraph);
        table.Rows[0].Cells[4].Add(new CustomParagraph($"f_{{z}} [{unitService.DistributedForceConverter.DisplayUnit}]").Paragraph);
        table.Rows[0].Cells[5].Add(new CustomParagraph($"f_{{y}} [{unitService.DistributedForceConverter.DisplayUnit}]").Paragraph);
        // The header is always counted as two lines.
        rowCounter++;
        rowCounter++;
        foreach (var distributedLoad in distributedLoads)
        {
            Row distributedLoadRow = table.AddRow();
            // The estimated number of lines the load-case text needs at width textWidth in the
            // normal style font.
            int numberOfRowsInFirstColumn = this._styleService.GetEstimatedNumberOfLinesFromCm(textWidth, distributedLoad.LoadCase, this._styleService.GetNormalStyleFont);
            // The value columns need one line, or two when a transverse load differs at start and
            // end.
            int numberOfRowsInRow = 1;
            distributedLoadRow.Cells[0].AddParagraph(distributedLoad.LoadCase.InsertSoftHyphensSmart(8));
            distributedLoadRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;

            distributedLoadRow.Cells[1].AddParagraph(unitService.XAxesConverter.GetDisplayString(distributedLoad.StartLocation));
            distributedLoadRow.Cells[1].Format.Alignment = ParagraphAlignment.Right;

            distributedLoadRow.Cells[2].AddParagraph(unitService.XAxesConverter.GetDisplayString(distributedLoad.EndLocation));
            distributedLoadRow.Cells[2].Format.Alignment = ParagraphAlignment.Right;

            var distributedNormalForceParagraph = new Paragraph();
            distributedNormalForceParagraph.AddFormattedText(unitService.DistributedForceConverter.GetDisplayString(distributedLoad.DistributedNormalLoad));
            // Each non-zero eccentricity adds a 6-point line under the normal load. These lines
            // are counted in noteRows, not in the row's line count.
            if (distributedLoad.StrongAxisNormalLoadEccentricity != 0)
            {
                distributedNormalForceParagraph.AddFormattedText($"\nez: {unitService.GeometryConverter.GetDisplayString(distributedLoad.StrongAxisNormalLoadEccentricity)}").Font.Size = 6;
                noteRows++;
            }
            if(distributedLoad.WeakAxisNormalLoadEccentricity != 0)
            {
                distributedNormalForceParagraph.AddFormattedText($"\ney: {unitService.GeometryConverter.GetDisplayString(distributedLoad.WeakAxisNormalLoadEccentricity)}").Font.Size = 6;
                noteRows++;
            }
            distributedLoadRow.Cells[3].Add(distributedNormalForceParagraph);
            distributedLoadRow.Cells[3].Format.Alignment = ParagraphAlignment.Right;

            distributedLoadRow.Cells[4].Add(GetValueToDisplay(distributedLoad.DistributedStrongAxisLoadStart, distributedLoad.DistributedStrongAxisLoadEnd, unitService.DistributedForceConverter));
            distributedLoadRow.Cells[4].Format.Alignment = ParagraphAlignment.Right;
            // A load that changes along its length takes two lines in its cell, one per end value.
            if (distributedLoad.DistributedStrongAxisLoadEnd != distributedLoad.DistributedStrongAxisLoadStart)
                numberOfRowsInRow = 2;

            distributedLoadRow.Cells[5].Add(GetValueToDisplay(distributedLoad.DistributedWeakAxisLoadStart, distributedLoad.DistributedWeakAxisLoadEnd, unitService.DistributedForceConverter));
            distributedLoadRow.Cells[5].Format.Alignment = ParagraphAlignment.Right;
            if (distributedLoad.DistributedWeakAxisLoadStart != distributedLoad.DistributedWeakAxisLoadEnd)
                numberOfRowsInRow = 2;

            // The row is as tall as its tallest cell. For example, a load case wrapping to 3 lines
            // next to a varying load (2 lines) adds 3.
            rowCounter += Math.Max(numberOfRowsInFirstColumn, numberOfRowsInRow);
        }

        // The legend row naming the eccentricity units is added only when at least one
        // eccentricity line was written.
        if (noteRows > 0)
        {
            var noteRow = table.AddRow();
            // MergeRight = 5 makes the first cell span all six columns.
            noteRow.Cells[0].MergeRight = 5;
            var notesParagraph = new Paragraph();
            notesParagraph.AddFormattedText($"ey [{unitService.GeometryConverter.DisplayUnit}], ez [{unitService.GeometryConverter.DisplayUnit}]").Font.Size = 6;
            noteRow.Cells[0].Add(notesParagraph);
            noteRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            // With the bottom, left and right borders hidden, the legend reads as a note under the
            // table rather than as a data row.
            noteRow.Borders.Bottom.Visible = false;
            noteRow.Borders.Left.Visible = false;
            noteRow.Borders.Right.Visible = false;
            // The legend itself is one more small line for the height estimate.
            noteRows += 1;
        }
        // Each small line adds 11 × 0.65 = 7.15. Two eccentricity lines plus the legend give
        // noteRows = 3, which adds 21.45.
        var caculatedTableLength = rowCounter * this._styleService.GetNormalStyleLineHeight() + (table.Rows.Count + 1) * Constants.LineHeightPadding
                                    + (noteRows * 11 * 0.65 ); //For notes

        var tableData = new TableData()
        {
            Table = table,
            TotalHeight = caculatedTableLength,
        };

        return tableData;
    }

    /// <summary>
    /// Returns one value when start and end are equal. Otherwise it returns the start value marked
    /// with superscript 1) and, on a new line, the end value marked with superscript 2).
    /// </summary>
    private static Paragraph GetValueToDisplay<Unit>(double firstValue, double secondValue, IUnitConverter<Unit> unitConverter) where Unit : Enum
    {
        // Exact floating-point comparison; any difference, however small, yields the two-line
        // form.
        if (firstValue == secondValue)
        {
            // A null display string becomes empty text.
            return new CustomParagraph(unitConverter.GetDisplayString(firstValue) ?? "").Paragraph;
        }
        else
        {
            var paragraph = new Paragraph();
            paragraph.AddFormattedText(unitConverter.GetDisplayString(firstValue));
            paragraph.AddFormattedText("1)").Superscript = true;
            paragraph.AddFormattedText("\n" + unitConverter.GetDisplayString(secondValue));
            paragraph.AddFormattedText("2)").Superscript = true;
            return paragraph;
        }
    }
}
