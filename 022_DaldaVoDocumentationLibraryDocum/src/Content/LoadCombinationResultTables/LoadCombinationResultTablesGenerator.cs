/*
 * Collects the input tables for a load combination section in a fixed order: the load case factors
 * table, then the sectional force summary table, then any data points tables. Both internal
 * overloads pass their data to one private builder and differ only in where the lists come from
 * and which header the factors table gets. Each source is skipped when its list is null or empty.
 * A built table is kept only if it and its Table are non-null, so callers receive just the tables
 * that have content.
 */
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Service;
using Row = MigraDocCore.DocumentObjectModel.Tables.Row;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;

namespace DaldaVo.Documentation.Library.Documentation.Content.LoadCombinationResultTables;

internal class LoadCombinationResultTablesGenerator
{
    private readonly LoadCaseFactorsTable _loadCaseFactorsTable = new LoadCaseFactorsTable();
    private readonly SectionalForceResultTable _sectionalForceResultTable = new SectionalForceResultTable();
    private readonly DataPointsTable _dataPointsTable = new DataPointsTable();

    /// <summary>
    /// Builds the tables for one load combination: factors, results, imperfection text and the
    /// header come from the combination, while data points and units come from the shared input.
    /// </summary>
    internal List<TableData> GetInputTables(DocumentationInput input, LoadCombinationModel loadCombination)
    {
        var tables = GetInputTables(loadCombination.LoadCaseAndFactors, loadCombination.SectionalForceResults, input.DataPoint, input.PDFUnitService, loadCombination.ImperfectionText, loadCombination.LoadCombinationName);

        return tables;
    }

    /// <summary>
    /// Uses the lists held directly on the input and fixes the factors table header to "All Loads".
    /// </summary>
    internal List<TableData> GetInputTables(DocumentationInput input)
    {
        var tables = GetInputTables(input.LoadCaseAndFactors, input.SectionalForceResults, input.DataPoint, input.PDFUnitService, input.ImperfectionText, "All Loads");

        return tables;
    }

    private List<TableData> GetInputTables(List<LoadCaseAndFactorModel> loadCaseAndFactors, List<SectionalForceResultModel> sectionalForceResults,
        List<DataPointModel> dataPoints, PDFUnitService pdfUnitService, string imperfectionText, string header)
    {
        var inputTables = new List<TableData>();

        if ( loadCaseAndFactors != null && loadCaseAndFactors.Any() )
        {
            var loadCaseFactorsTable = _loadCaseFactorsTable.GetTableDataWidth6(loadCaseAndFactors, imperfectionText, header);

            if ( loadCaseFactorsTable != null && loadCaseFactorsTable.Table != null )
                inputTables.Add(loadCaseFactorsTable);
        }

        if ( sectionalForceResults != null && sectionalForceResults.Any() )
        {
            var sectionalForceResultTable = _sectionalForceResultTable.GetTableData(sectionalForceResults, pdfUnitService);

            if ( sectionalForceResultTable != null && sectionalForceResultTable.Table != null )
                inputTables.Add(sectionalForceResultTable);
        }

        // The data points tables are built from both the data points and the sectional results, so
        // they are left out when either list is null or empty, even if the other has items.
        if ( dataPoints != null && dataPoints.Any() && sectionalForceResults != null && sectionalForceResults.Any() )
        {
            var dataPointsTables = _dataPointsTable.GetTableData(dataPoints, sectionalForceResults, pdfUnitService);

            if ( dataPointsTables != null && dataPointsTables.Any() )
                inputTables.AddRange(dataPointsTables);
        }

        // The list is never null; it is empty when every source is missing or no builder produced
        // a table.
        return inputTables;
    }
}
