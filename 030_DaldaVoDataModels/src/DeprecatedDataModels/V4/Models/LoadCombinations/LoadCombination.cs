namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.LoadCombinations;

/// <summary>
/// A named combination of factored load cases.
/// </summary>
internal class LoadCombination : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public string Name { get; set; } = "Load combination 1";

    public PropertyChangedCollection<LoadCaseAndFactor> LoadCasesAndFactors { get; set; } = new();
}
