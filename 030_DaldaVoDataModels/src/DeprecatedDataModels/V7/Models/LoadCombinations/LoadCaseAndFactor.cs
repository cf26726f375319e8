namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.LoadCombinations;

using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Loads;

/// <summary>
/// A load case in a combination with its factor. LoadCase refers to a case held in the model's load cases.
/// </summary>
internal class LoadCaseAndFactor : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public LoadCase LoadCase { get; set; } = new();

    public double Factor { get; set; }
}
