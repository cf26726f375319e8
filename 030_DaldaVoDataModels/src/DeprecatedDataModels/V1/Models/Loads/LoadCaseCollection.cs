namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Loads;

/// <summary>
/// The load cases of a model.
/// </summary>
internal class LoadCaseCollection : PropertyChangedCollection<LoadCase>
{
}
