/*
 * Builds the characteristic-reactions input table for the PDF. GetTableData sorts the rows by load
 * case and passes GetCharacteristicReactionsTableData to the table factory along with a height
 * limit of 300. It then puts the heading on the first table that comes back. The builder keeps
 * only the force and moment columns that at least one row reports and sizes them with
 * GetColumnWidths. It writes a header row, then one table row per load case, with one stacked line
 * per reaction location in each cell. It also returns an estimated height based on the counted
 * text lines.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.CharacteristicReaction;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables;

/// <summary>
/// Provides methods for generating characteristic reaction tables in PDF output format.
/// This class handles the creation of tables that display different types of reactions (normal forces, shear forces, and moments)
/// at various locations along the member axis.
/// </summary>
internal class CharacteristicReactionsTable
{
    /// <summary>
    /// Shared style service; only its normal-style line height is used here, for the height
    /// estimate.
    /// </summary>
    private readonly StyleService _styleService = StyleService.GetInstance();
    /// <summary>
    /// Only the first TableData returned by GetTableData gets this text; any further tables keep
    /// the empty heading the builder sets.
    /// </summary>
    private string heading = "Characteristic Reactions";
    /// <summary>
    /// Generates characteristic reaction table data for PDF documentation.
    /// </summary>
    /// <param name="input">Collection of characteristic reaction models containing the data to display.</param>
    /// <param name="unitService">Service for handling unit conversions and formatting.</param>
    internal List<TableData> GetTableData(IEnumerable<CharacteristicReactionTableRowModel> input, PDFUnitService unitService)
    {
        // With null input, the null-conditional leaves sortedInput null, and it is handed to the
        // factory as is.
        var sortedInput = input?.OrderBy(item => item.LoadCase);
        // The factory gets the builder method and the limit 300 and returns a list of TableData.
        var result = TableDataFactory.CreateTableDataWithMaxHeight(sortedInput, unitService, GetCharacteristicReactionsTableData, 300);
        // An empty result is returned untouched; otherwise only the first table carries the
        // heading.
        if (result.Any()) result.First().Heading = this.heading;
        return result;
    }
    
    /// <summary>
    /// Reactions is enumerated several times and must not be null, because Any is called on it
    /// directly. Each model becomes exactly one table row, whatever the number of reaction
    /// locations it holds.
    /// </summary>
    internal TableData GetCharacteristicReactionsTableData(IEnumerable<CharacteristicReactionTableRowModel> Reactions, PDFUnitService unitService)
    {
        // Counts text lines, not table rows; the height estimate multiplies it by the line height.
        var rowCounter = 0;
        // A flag is true when at least one row reports that kind of reaction; columns with a false
        // flag are left out of both the header and the data.
        var relevantNormalForce = Reactions.Any(item => item.IsAnyNormalForceReaction());
        var relevantWeakAxisForce = Reactions.Any(item => item.IsAnyWeakAxisForceReaction());
        var relevantWeakAxisMoment = Reactions.Any(item => item.IsAnyWeakAxisBendingMomentReaction());
        var relevantStrongAxisForce = Reactions.Any(item => item.IsAnyStrongAxisForceReaction());
        var relevantStrongAxisMoment = Reactions.Any(item => item.IsAnyStrongAxisBendingMomentReaction());
        // GetColumnWidths only counts the true entries, so this list's order need not match the
        // column order used below.
        var relevantForces = new List<bool> { relevantNormalForce, relevantWeakAxisForce, relevantWeakAxisMoment, relevantStrongAxisForce, relevantStrongAxisMoment };

        var columnWidths = GetColumnWidths(relevantForces);

        var table = TableFactory.SetupStandardInputTable(columnWidths);

        table.Rows[0].Cells[0].AddParagraph("Load Case");
        table.Rows[0].Cells[1].Add(new CustomParagraph($"x [{unitService.XAxesConverter.DisplayUnit}]").Paragraph);
        rowCounter++;

        // Narrow columns make the header wrap. With three force columns each is 8/6 ≈ 1.33 ≤ 1.5,
        // so the header counts as two lines. With two force columns each is 8/5 = 1.6, so it
        // counts as one.
        if (columnWidths.Min() <= 1.5)
        {
            rowCounter++;
        }

        // Holds the index of the next header cell to fill; cells 0 and 1 are taken by load case
        // and x.
        var currentCellRowIndex = 2;
        // Column order is N, F_z, F_y, M_z, M_y; the data loop below must add cells in the same
        // order.
        if (relevantNormalForce)
        {
            table.Rows[0].Cells[currentCellRowIndex].AddParagraph($"N [{unitService.ForceConverter.DisplayUnit}]");
            currentCellRowIndex++;
        }
        if (relevantStrongAxisForce)
        {
            table.Rows[0].Cells[currentCellRowIndex].Add(new CustomParagraph($"F_{{z}} [{unitService.ForceConverter.DisplayUnit}]").Paragraph);
            currentCellRowIndex++;
        }
        if (relevantWeakAxisForce)
        {
            table.Rows[0].Cells[currentCellRowIndex].Add(new CustomParagraph($"F_{{y}} [{unitService.ForceConverter.DisplayUnit}]").Paragraph);
            currentCellRowIndex++;
        }
        if (relevantWeakAxisMoment)
        {
            table.Rows[0].Cells[currentCellRowIndex].Add(new CustomParagraph($"M_{{z}} [{unitService.BendingMomentConverter.DisplayUnit}]").Paragraph);
            currentCellRowIndex++;
        }
        if (relevantStrongAxisMoment)
        {
            table.Rows[0].Cells[currentCellRowIndex].Add(new CustomParagraph($"M_{{y}} [{unitService.BendingMomentConverter.DisplayUnit}]").Paragraph);
            currentCellRowIndex++;
        }


        foreach (var reaction in Reactions)
        {
            Row reactionRow = table.AddRow();
            // Soft hyphens let long load-case names break inside the narrow first column.
            reactionRow.Cells[0].AddParagraph(reaction.LoadCase.InsertSoftHyphensSmart(8));
            reactionRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            // Locations are sorted ascending. Each location appends a paragraph to the same cells,
            // so all its values stack as lines within one table row, and each adds one to
            // rowCounter. A model with no results gets a row with only its load case and adds no
            // line.
            foreach (var singleReaction in reaction.ReactionResults.OrderBy(k => k.Location))
            {
                rowCounter++;
                reactionRow.Cells[1].AddParagraph(unitService.XAxesConverter.GetDisplayString(singleReaction.Location));
                reactionRow.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                // Restarts at the first force column for every location so each value lands under
                // its header.
                currentCellRowIndex = 2;
                if (relevantNormalForce)
                {
                    reactionRow.Cells[currentCellRowIndex].AddParagraph(unitService.ForceConverter.GetDisplayString(singleReaction.NormalForce));
                    reactionRow.Cells[currentCellRowIndex].Format.Alignment = ParagraphAlignment.Right;
                    currentCellRowIndex++;
                }
                if (relevantStrongAxisForce)
                {
                    reactionRow.Cells[currentCellRowIndex].AddParagraph(unitService.ForceConverter.GetDisplayString(singleReaction.StrongAxisForce));
                    reactionRow.Cells[currentCellRowIndex].Format.Alignment = ParagraphAlignment.Right;
                    currentCellRowIndex++;
                }
                if (relevantWeakAxisForce)
                {
                    reactionRow.Cells[currentCellRowIndex].AddParagraph(unitService.ForceConverter.GetDisplayString(singleReaction.WeakAxisForce));
                    reactionRow.Cells[currentCellRowIndex].Format.Alignment = ParagraphAlignment.Right;
                    currentCellRowIndex++;
                }
                if (relevantWeakAxisMoment)
                {
                    reactionRow.Cells[currentCellRowIndex].AddParagraph(unitService.BendingMomentConverter.GetDisplayString(singleReaction.WeakAxisBendingMoment));
                    reactionRow.Cells[currentCellRowIndex].Format.Alignment = ParagraphAlignment.Right;
                    currentCellRowIndex++;
                }
                if (relevantStrongAxisMoment)
                {
                    reactionRow.Cells[currentCellRowIndex].AddParagraph(unitService.BendingMomentConverter.GetDisplayString(singleReaction.StrongAxisBendingMoment));
                    reactionRow.Cells[currentCellRowIndex].Format.Alignment = ParagraphAlignment.Right;
                    currentCellRowIndex++;
                }
            }
        }
        // Example: a two-line header plus three rows holding 2, 1 and 1 locations gives 6 lines ×
        // line height. The table then has 4 rows, so padding is added 5 times.
        var tableLength = rowCounter * (_styleService.GetNormalStyleLineHeight()) + (table.Rows.Count + 1) * Constants.LineHeightPadding;

        // The heading is left empty here; GetTableData sets it on the first table only.
        var tableData = new TableData()
        {
            Table = table,
            Heading = "",
            TotalHeight = tableLength,
        };

        return tableData;
    }

    /// <summary>
    /// Widths sum to 8, with the first column counted as two shares and each other column as one.
    /// For example, with 3 force columns: numberOfColumns = 4 and 6 shares of 8/6 ≈ 1.33, giving
    /// [2.67, 1.33, 1.33, 1.33, 1.33, 1.33]. That is 6 widths, for load case, x and three forces.
    /// </summary>
    private double[] GetColumnWidths(List<bool> relevantForces)
    {
        var numrelevantForces = relevantForces.Where(item => item).Count();
        // The + 1 adds the x column, so the array ends up with one width per header cell.
        var numberOfColumns = numrelevantForces + 1;
        var tableWidth = 8d;
        var xColWidth = 2;
        var totalColumnGroups = numberOfColumns + xColWidth;
        var colGroupWidth = tableWidth / totalColumnGroups;
        List<double> columnsWidths = new List<double>
        {
        colGroupWidth * xColWidth
        };
        for (int i = 0; i < numberOfColumns; i++)
        {
            columnsWidths.Add(colGroupWidth);
        }
        return columnsWidths.ToArray();
    }

}
