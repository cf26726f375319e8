/*
 * Builds a two-column table of load cases and their factors, with an optional merged
 * "Imperfection" row at the end, and returns it as TableData with an estimated height. Two entry
 * points differ only in column widths: 4 and 2, or 5 and 3. Cases with a zero factor are dropped
 * and the rest are sorted by name. Factors are formatted by a decimal converter that receives
 * every shown factor alongside the current one.
 */
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.Documentation.Library.Documentation.Content.LoadCombinationResultTables;

internal class LoadCaseFactorsTable
{
    private readonly StyleService _styleService = StyleService.GetInstance();
    /// <summary>
    /// Formats factors as plain decimals, set here to at most 5 decimals and at least 5 significant
    /// figures.
    /// </summary>
    private          UnitConverter<Number> factorUnitConverter = new()
    {
        SelectedUnit = new UnitSettings<Number>
        {
            DefaultUnit             = Number.Decimals, MaximumNumbersOfDecimals = 5,
            MinimumSignificantFigures = 5
        }
    };

    internal TableData? GetTableDataWidth6(IEnumerable<LoadCaseAndFactorModel> loadCaseAndFactors,
                                           string                              imperfectionText,
                                           string                              header = "")
    {
        var loadCaseSize = 4.0;
        var factorSize   = 2.0;
        return GetTableData(loadCaseAndFactors, loadCaseSize, factorSize, header, imperfectionText);
    }

    internal TableData? GetTableDataWidth8(IEnumerable<LoadCaseAndFactorModel> loadCaseAndFactors,
                                           string                              imperfectionText,
                                           string                              header = "")
    {
        var columnLoadCaseWidth = 5.0;
        var columnFactorWidth   = 3.0;
        return GetTableData(loadCaseAndFactors, columnLoadCaseWidth, columnFactorWidth, header, imperfectionText);
    }

    private TableData? GetTableData(IEnumerable<LoadCaseAndFactorModel> loadCaseAndFactors,
                                    double                              columnLoadCaseWidth,
                                    double                              columnFactorWidth,
                                    string                              header,
                                    string                              imperfectionText)
    {
        // Null or empty input returns null. Input whose factors are all zero still yields a
        // header-only table, plus the imperfection row if it is given.
        if (loadCaseAndFactors != null && loadCaseAndFactors.Count() > 0)
        {
            var lines = 0;
            // Zero-factor cases are dropped before sorting. The sequence stays a deferred query
            // and is enumerated again each time a row passes the factor list below.
            loadCaseAndFactors = loadCaseAndFactors.Where(item => item.Factor != 0)
                                                   .OrderBy(item => item.LoadCaseName);
            var widths = new[] { columnLoadCaseWidth, columnFactorWidth };
            var table  = TableFactory.SetupStandardInputTable(widths);
            table.Rows[0].Cells[0].AddParagraph("Load Case");
            table.Rows[0].Cells[1].AddParagraph("Factor");
            // The header counts as one line here, unlike the two lines used for the
            // sectional-force tables.
            lines += 1;
            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                var row = table.AddRow();
                // Row height comes only from the load-case name wrapped to its column width. It is
                // measured on the raw name, while the cell shows the name with soft hyphens
                // inserted. The factor column is not estimated.
                var loadCaseLines = _styleService.GetEstimatedNumberOfLinesFromCm(
                                                                                  columnLoadCaseWidth, loadCaseAndFactor.LoadCaseName, _styleService.GetNormalStyleFont);
                row.Cells[0].AddParagraph(loadCaseAndFactor.LoadCaseName.InsertSoftHyphensSmart());
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;

                // Every shown factor is passed along with the current one, so the converter
                // formats each factor against the whole column.
                row.Cells[1].AddParagraph(factorUnitConverter.GetDisplayString(loadCaseAndFactor.Factor, false, loadCaseAndFactors.Select(item=>item.Factor).ToList()));
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lines                         += Math.Max(loadCaseLines, 1);
            }
            
            // Any non-null text adds the row; an empty string still adds a row reading
            // "Imperfection: ".
            if (imperfectionText != null)        
            {
                var imperfectionRow = table.AddRow();
                imperfectionRow.Cells[0].AddParagraph($"Imperfection: {imperfectionText}");
                imperfectionRow.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                // The row spans both columns and has its borders set to zero, so the note reads as
                // a caption under the table while still counting one line.
                imperfectionRow.Cells[0].MergeRight       = 1;
                lines                                     += 1;
                imperfectionRow.Borders.Top.Width         = 0;
                imperfectionRow.Borders.Bottom.Width      = 0;
                for (var i = 0; i < 2; i++)
                {
                    imperfectionRow.Cells[i].Borders.Left.Width = 0;
                    imperfectionRow.Cells[i].Borders.Right.Width = 0;
                }
            }

            if (table != null)
            {
                // Same height rule as in the sectional-force tables: counted lines times the
                // normal line height, plus padding for each row and one more.
                var lineHeight = (lines * _styleService.GetNormalStyleLineHeight()) + ((table.Rows.Count + 1) * Constants.LineHeightPadding);

                TableData tableData = new()
                {
                    Table       = table,
                    Heading     = header,
                    TotalHeight = lineHeight,
                };
                return tableData;
            }
        }

        return null;
    }
}
