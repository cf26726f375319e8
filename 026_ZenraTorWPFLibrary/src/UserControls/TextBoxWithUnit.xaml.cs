/*
 * Keeps three string views of one typed value in step: a change to ValueText pushes the new text
 * into Text and Value, then raises ValueTextChanged. A change to Text or Value is turned into a
 * string and written back into ValueText. The loop ends because a dependency property raises no
 * change callback when it is set to the value it already holds. SetCurrentValue is used throughout
 * so that bindings set on the other properties stay in place.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZenraTor.WPF.Library.UserControls;

/// <summary>
/// A label, a text box and the unit it is typed in. The typed text is ValueText; Text and Value are
/// the same text under the names that some views bind, and all three follow each other.
/// </summary>
public partial class TextBoxWithUnit : UserControl
{
    /// <summary>
    /// The source for Text and Value; all three bind two-way by default, so edits in the box reach
    /// the bound view models.
    /// </summary>
    public static readonly DependencyProperty ValueTextProperty =
        DependencyProperty.Register(nameof(ValueText), typeof(string), typeof(TextBoxWithUnit),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueTextChanged));

    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextBoxWithUnit),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => d.SetCurrentValue(ValueTextProperty, e.NewValue?.ToString() ?? string.Empty)));

    /// <summary>
    /// Typed as object so any value can be bound; a null Value clears ValueText, and a bound 2.5
    /// gives ValueText "2.5", after which Value itself holds the string "2.5".
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(nameof(Value), typeof(object), typeof(TextBoxWithUnit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => d.SetCurrentValue(ValueTextProperty, e.NewValue?.ToString() ?? string.Empty)));

    public static readonly DependencyProperty UnitProperty =
        DependencyProperty.Register(nameof(Unit), typeof(string), typeof(TextBoxWithUnit), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty UnitsProperty =
        DependencyProperty.Register(nameof(Units), typeof(string), typeof(TextBoxWithUnit), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty LabelProperty =
        DependencyProperty.Register(nameof(Label), typeof(string), typeof(TextBoxWithUnit), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Raised with the old and new ValueText whenever it changes, typed or bound.
    /// </summary>
    public event EventHandler<DependencyPropertyChangedEventArgs>? ValueTextChanged;

    public TextBoxWithUnit()
    {
        // Loads the label, box and unit parts declared in the control's XAML.
        InitializeComponent();
    }

    public string ValueText
    {
        get => (string)GetValue(ValueTextProperty);
        set => SetValue(ValueTextProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public object? Value
    {
        get => GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public string Unit
    {
        get => (string)GetValue(UnitProperty);
        set => SetValue(UnitProperty, value);
    }

    public string Units
    {
        get => (string)GetValue(UnitsProperty);
        set => SetValue(UnitsProperty, value);
    }

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    private static void OnValueTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var box = (TextBoxWithUnit)d;
        box.SetCurrentValue(TextProperty, e.NewValue);
        box.SetCurrentValue(ValueProperty, e.NewValue);
        // Raised last, so handlers already see Text and Value carrying the new text.
        box.ValueTextChanged?.Invoke(box, e);
    }
}
