using System.Windows.Controls;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.UserControls.Settings;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Settings;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// Edits the buckling settings: the restraints and the load attack points.
/// </summary>
public class BucklingSettingsUC : UserControl
{
    private readonly LoadAttackPointUC _loadAttackPoint = new();

    public BucklingSettingsUC()
    {
        StackPanel panel = new();
        SettingsEditor.AddCheckBox(panel, "Strong axis restrained", "StrongAxisRestrained");
        // Offers every WeakAxisRestraint value.
        SettingsEditor.AddComboBox(panel, "Weak axis restraint", Enum.GetValues<WeakAxisRestraint>(), "WeakAxisRestrained");
        SettingsEditor.AddCheckBox(panel, "Twist restrained", "TwistRestrained");
        panel.Children.Add(_loadAttackPoint);
        Content = panel;
    }

    public void SetModel(BucklingSettings bucklingSettings, BeamMaterialType beamMaterialType)
    {
        // The controls above read from this DataContext. The load attack point control gets the
        // same model plus the material type.
        DataContext = bucklingSettings;
        _loadAttackPoint.SetModel(bucklingSettings, beamMaterialType);
    }
}
