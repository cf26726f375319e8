/*
 * Collects every input table for the documentation into one list, in a fixed order. The order is
 * section properties, supports, spring supports, loads, results and characteristic reactions,
 * followed by load-combination tables when ShowSimpleLoadCombinationInfo is set. Each builder is
 * held in a field and reused on every call. A null result, a result without a table, or an empty
 * list is skipped, so the returned list only holds usable entries.
 */
using DaldaVo.Documentation.Library.Documentation.Models;

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables;

/// <summary>
/// Contains methods for the input table generation
/// </summary>
internal class InputTablesGenerator
{
	/// <summary>
	/// The builders are created once per generator instance and shared by every GetInputTables
	/// call.
	/// </summary>
	private readonly SectionPropertiesTable _sectionPropertiesTable = new();
	private readonly SupportsTable _supportsTable = new();
	private readonly SpringSupportsTable _springSupportsTable = new();
	private readonly LoadsTablesGenerator _loadsTablesGenerator = new();
	private readonly ResultsTable _resultsTable = new();
	private readonly CharacteristicReactionsTable _characteristicReactionsTable = new();
	private readonly Content.LoadCombinationResultTables.LoadCaseFactorsTable _loadCaseFactorsTable = new();

	/// <summary>
	/// Gets input tables for the documentation
	/// </summary>
	/// <param name="input">The documentation input containing the data for the tables</param>
	/// <returns>List of table information objects for further processing</returns>
	internal List<TableData> GetInputTables(DocumentationInput input)
	{
		// The order of the Add calls below is the order of the tables in the returned list.
		List<TableData> inputTables = new List<TableData>();
		var sectionPropertyTableData = this._sectionPropertiesTable.GetTableData(input.SectionProperties);
		// Single tables are kept only when both the data object and its Table are set.
		if (sectionPropertyTableData != null && sectionPropertyTableData.Table != null) inputTables.Add(sectionPropertyTableData);
		var supportTableData = this._supportsTable.GetTableData(input.Supports, input.PDFUnitService);
		if (supportTableData != null && supportTableData.Table != null) inputTables.Add(supportTableData);
		var springAndSupportTableData = this._springSupportsTable.GetTableData(input.SpringSupports, input.PDFUnitService);
		if (springAndSupportTableData != null && springAndSupportTableData.Table != null) inputTables.Add(springAndSupportTableData);
		// The loads generator takes all four load collections and returns a list that may hold
		// several tables.
		var loadTablesData = this._loadsTablesGenerator.GetTablesData(input.PointLoads, input.NormalPointLoads, input.DistributedLoads, input.Loads, input.PDFUnitService);
		if (loadTablesData != null && loadTablesData.Any()) inputTables.AddRange(loadTablesData);
		var resultsTableData = _resultsTable.GetTableData(input.Results);
		if (resultsTableData != null && resultsTableData.Any()) inputTables.AddRange(resultsTableData);
		var characteristicReactions = _characteristicReactionsTable.GetTableData(input.CharacteristicReactions, input.PDFUnitService);
		if (characteristicReactions != null && characteristicReactions.Any()) inputTables.AddRange(characteristicReactions);
		// Load-combination tables are added only on request and only after all other tables.
		if(input.ShowSimpleLoadCombinationInfo)
		{
			var loadCombinationTableData = GetLoadCombinationTableData(input);
			if (loadCombinationTableData != null && loadCombinationTableData.Any())
				inputTables.AddRange(loadCombinationTableData);
		}
		return inputTables;
	}

	/// <summary>
	/// Returns null when there are no load-combination results; GetInputTables treats null and an
	/// empty list the same way.
	/// </summary>
	private List<TableData> GetLoadCombinationTableData(DocumentationInput input)
	{
		if (input.LoadCombinationResults != null && input.LoadCombinationResults.Any())
		{
			return GetLoadCombinationTables(input);
		}
		else return null;
	}

	/// <summary>
	/// Builds one table per load combination, in input order, skipping combinations whose table
	/// comes back null.
	/// </summary>
	private List<TableData> GetLoadCombinationTables(DocumentationInput input)
	{
		List<TableData> loadCombinationTables = new List<TableData>();
		if (input.LoadCombinationResults != null)
		{
			foreach (var loadCombination in input.LoadCombinationResults)
			{
				// Each table is built from the combination's load-case factors, imperfection text
				// and name.
				var loadCombinationTableData = _loadCaseFactorsTable.GetTableDataWidth8(loadCombination.LoadCaseAndFactors, loadCombination.ImperfectionText, loadCombination.LoadCombinationName);
				if (loadCombinationTableData != null) loadCombinationTables.Add(loadCombinationTableData);
			}
		}
		return loadCombinationTables;
	}
}
