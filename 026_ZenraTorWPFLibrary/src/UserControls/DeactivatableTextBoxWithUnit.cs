using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenraTor.WPF.Library.UserControls;

/// <summary>
/// A TextBoxWithUnit with a check box in front: the value can be typed only while IsActive is
/// true, and the check box sets IsActive.
/// </summary>
public class DeactivatableTextBoxWithUnit : TextBoxWithUnit
{
    public static readonly DependencyProperty IsActiveProperty =
        DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(DeactivatableTextBoxWithUnit),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public DeactivatableTextBoxWithUnit()
    {
        var activeBox = new CheckBox { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) };
        activeBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(IsActive)) { Source = this, Mode = BindingMode.TwoWay });
        Grid.SetColumn(activeBox, 1);
        LayoutRoot.Children.Add(activeBox);
        ValueBox.SetBinding(IsEnabledProperty, new Binding(nameof(IsActive)) { Source = this });
    }

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }
}
