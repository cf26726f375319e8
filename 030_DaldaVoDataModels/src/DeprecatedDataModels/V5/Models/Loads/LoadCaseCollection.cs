namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Loads;

/// <summary>
/// The load cases of a model.
/// </summary>
internal class LoadCaseCollection : PropertyChangedCollection<LoadCase>
{
}
