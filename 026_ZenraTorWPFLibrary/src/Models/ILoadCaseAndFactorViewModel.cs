namespace ZenraTor.WPF.Library.Models;

/// <summary>
/// One load case of a load combination row in a LoadCombinationDataGrid: the case's name is matched
/// against the grid's column headers, and the factor is the text shown in that column.
/// </summary>
public interface ILoadCaseAndFactorViewModel
{
    string LoadCaseName { get; set; }
    string Factor { get; set; }
}
