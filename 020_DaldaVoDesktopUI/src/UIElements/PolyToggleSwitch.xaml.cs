/*
 * Wraps a toggle switch and forwards the Binding set on IsCheckedBinding to the IsChecked property
 * of the inner TheToggleSwitch.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace DaldaVo.DesktopUI.UIElements;

/// <summary>
/// Interaction logic for PolyToggleSwitch.xaml
/// </summary>
public partial class PolyToggleSwitch : UserControl
{
    private Binding _isCheckedBinding;

    public PolyToggleSwitch()
    {
        InitializeComponent();
    }

    public Binding IsCheckedBinding
    {
        get => _isCheckedBinding;
        // Each assignment rebinds IsChecked at once; the getter only returns the last Binding
        // assigned.
        set
        {
            _isCheckedBinding = value;
            TheToggleSwitch.SetBinding(ToggleSwitch.ToggleSwitchBase.IsCheckedProperty, _isCheckedBinding);
        }
    }
}
