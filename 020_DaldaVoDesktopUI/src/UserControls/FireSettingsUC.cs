using System.Windows;
using System.Windows.Controls;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// Edits the model's fire settings: the fire time and type, the exposed sides and, for steel,
/// the calculation method and the steel temperature.
/// </summary>
public class FireSettingsUC : UserControl
{
    private readonly DockPanel _steelMethodRow;
    private readonly DockPanel _steelTemperatureRow;

    public FireSettingsUC()
    {
        StackPanel panel = new();
        SettingsEditor.AddTextBox(panel, "Fire time [s]", "FireTime");
        SettingsEditor.AddComboBox(panel, "Fire type", Enum.GetValues<FireType>(), "FireType");
        SettingsEditor.AddCheckBox(panel, "Top exposed", "TopFireExposed");
        SettingsEditor.AddCheckBox(panel, "Right side exposed", "RightSideFireExposed");
        SettingsEditor.AddCheckBox(panel, "Bottom exposed", "BottomFireExposed");
        SettingsEditor.AddCheckBox(panel, "Left side exposed", "LeftSideFireExposed");
        _steelMethodRow = SettingsEditor.AddComboBox(panel, "Steel calculation", Enum.GetValues<SteelFireCalculationMethod>(), "SteelFireCalculationMethod");
        _steelTemperatureRow = SettingsEditor.AddTextBox(panel, "Steel temperature [°C]", "SteelFireTemperature");
        Content = panel;
    }

    internal void SetModel(DaldaVoModel model)
    {
        DataContext = model.FireSettings;
    }

    /// <summary>
    /// The steel calculation method shows for steel, the steel temperature only when it is asked
    /// for as well.
    /// </summary>
    internal void UseSteelTemperature(bool useSteel, bool showTemperature)
    {
        _steelMethodRow.Visibility = useSteel ? Visibility.Visible : Visibility.Collapsed;
        _steelTemperatureRow.Visibility = useSteel && showTemperature ? Visibility.Visible : Visibility.Collapsed;
    }

    internal void Update()
    {
        object context = DataContext;
        DataContext = null;
        DataContext = context;
    }
}
