/*
 * Holds a load group's name, type, psi values, tooltips and duration for binding through
 * LoadCaseViewModel; it raises no change notices itself.
 */
using MeltaZo.Library.Enums;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace MeltaZo.DesktopUI.Library.ViewModel;

public class LoadGroupViewModel
{
    public LoadGroupViewModel(string name, LoadCaseType loadCaseType, NullableValueWithUnit<Number> psi0, NullableValueWithUnit<Number> psi1, NullableValueWithUnit<Number> psi2, LoadDuration loadDuration)
    {
        this.Name = name;
        this.LoadCaseType = loadCaseType;
        this.Psi0 = psi0;
        this.Psi1 = psi1;
        this.Psi2 = psi2;
        this.LoadDuration = loadDuration;
    }

    public string Name { get; }

    public LoadCaseType LoadCaseType { get; }

    /// <summary>
    /// Init-only fixes the value object, but its Value stays writable through LoadCaseViewModel.
    /// </summary>
    public NullableValueWithUnit<Number> Psi0 { get; init; }

    public NullableValueWithUnit<Number> Psi1 { get; init; }

    public NullableValueWithUnit<Number> Psi2 { get; init; }

    public string? Psi0ToolTip { get; set; }
    public string? Psi1ToolTip { get; set; }
    public string? Psi2ToolTip { get; set; }

    public LoadDuration LoadDuration { get; set; }

    /// <summary>
    /// Lets controls that display the object directly show the group name.
    /// </summary>
    public override string ToString()
    {
		return this.Name;
    }
}
