// Plain stand-in for the ToggleSwitch control library (not served here; a control, not rebuilt):
// a toggle button that shows CheckedContent while checked and UncheckedContent otherwise.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace ToggleSwitch;

public abstract class ToggleSwitchBase : ToggleButton
{
    public static readonly DependencyProperty CheckedContentProperty =
        DependencyProperty.Register(nameof(CheckedContent), typeof(object), typeof(ToggleSwitchBase),
            new PropertyMetadata(null, OnContentChanged));

    public static readonly DependencyProperty UncheckedContentProperty =
        DependencyProperty.Register(nameof(UncheckedContent), typeof(object), typeof(ToggleSwitchBase),
            new PropertyMetadata(null, OnContentChanged));

    public object CheckedContent
    {
        get => GetValue(CheckedContentProperty);
        set => SetValue(CheckedContentProperty, value);
    }

    public object UncheckedContent
    {
        get => GetValue(UncheckedContentProperty);
        set => SetValue(UncheckedContentProperty, value);
    }

    protected override void OnChecked(RoutedEventArgs e)
    {
        ShowContent();
        base.OnChecked(e);
    }

    protected override void OnUnchecked(RoutedEventArgs e)
    {
        ShowContent();
        base.OnUnchecked(e);
    }

    private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ToggleSwitchBase)d).ShowContent();
    }

    private void ShowContent()
    {
        Content = IsChecked == true ? CheckedContent : UncheckedContent;
    }
}

public class HorizontalToggleSwitch : ToggleSwitchBase
{
}
