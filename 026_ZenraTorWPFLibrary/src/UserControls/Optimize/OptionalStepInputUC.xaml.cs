using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using GarveZa.Library;
using GarveZa.Library.Units;
using GarveZa.Library.Units.Extensions;
using ZenraTor.WPF.Library.Extension;

namespace ZenraTor.WPF.Library.UserControls.Optimize;

/// <summary>
/// Input of the values an optimisation tries, typed as a ';'-separated list such as "200; 250; 300",
/// or filled from a minimum, a maximum and a step. MinValue, MaxValue and StepValue are the same
/// three values under the names that some views bind; the boxes show and edit their display values.
/// </summary>
public partial class OptionalStepInputUC : UserControl
{
    public static readonly DependencyProperty ValueTextProperty =
        DependencyProperty.Register(nameof(ValueText), typeof(string), typeof(OptionalStepInputUC),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((OptionalStepInputUC)d).ValueTextChanged?.Invoke(d, e)));

    public static readonly DependencyProperty LabelTextProperty =
        DependencyProperty.Register(nameof(LabelText), typeof(string), typeof(OptionalStepInputUC), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty UnitProperty =
        DependencyProperty.Register(nameof(Unit), typeof(string), typeof(OptionalStepInputUC), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ValueMinProperty =
        DependencyProperty.Register(nameof(ValueMin), typeof(ValueWithUnit<Lenght>), typeof(OptionalStepInputUC), new PropertyMetadata(null));

    public static readonly DependencyProperty ValueMaxProperty =
        DependencyProperty.Register(nameof(ValueMax), typeof(ValueWithUnit<Lenght>), typeof(OptionalStepInputUC), new PropertyMetadata(null));

    public static readonly DependencyProperty ValueStepProperty =
        DependencyProperty.Register(nameof(ValueStep), typeof(ValueWithUnit<Lenght>), typeof(OptionalStepInputUC), new PropertyMetadata(null));

    public static readonly DependencyProperty MinValueProperty =
        DependencyProperty.Register(nameof(MinValue), typeof(ValueWithUnit<Lenght>), typeof(OptionalStepInputUC),
            new PropertyMetadata(null, (d, e) => d.SetCurrentValue(ValueMinProperty, e.NewValue)));

    public static readonly DependencyProperty MaxValueProperty =
        DependencyProperty.Register(nameof(MaxValue), typeof(ValueWithUnit<Lenght>), typeof(OptionalStepInputUC),
            new PropertyMetadata(null, (d, e) => d.SetCurrentValue(ValueMaxProperty, e.NewValue)));

    public static readonly DependencyProperty StepValueProperty =
        DependencyProperty.Register(nameof(StepValue), typeof(ValueWithUnit<Lenght>), typeof(OptionalStepInputUC),
            new PropertyMetadata(null, (d, e) => d.SetCurrentValue(ValueStepProperty, e.NewValue)));

    /// <summary>
    /// Raised with the old and new ValueText whenever it changes.
    /// </summary>
    public event EventHandler<DependencyPropertyChangedEventArgs>? ValueTextChanged;

    public OptionalStepInputUC()
    {
        InitializeComponent();
    }

    public string ValueText
    {
        get => (string)GetValue(ValueTextProperty);
        set => SetValue(ValueTextProperty, value);
    }

    public string LabelText
    {
        get => (string)GetValue(LabelTextProperty);
        set => SetValue(LabelTextProperty, value);
    }

    public string Unit
    {
        get => (string)GetValue(UnitProperty);
        set => SetValue(UnitProperty, value);
    }

    public ValueWithUnit<Lenght> ValueMin
    {
        get => (ValueWithUnit<Lenght>)GetValue(ValueMinProperty);
        set => SetValue(ValueMinProperty, value);
    }

    public ValueWithUnit<Lenght> ValueMax
    {
        get => (ValueWithUnit<Lenght>)GetValue(ValueMaxProperty);
        set => SetValue(ValueMaxProperty, value);
    }

    public ValueWithUnit<Lenght> ValueStep
    {
        get => (ValueWithUnit<Lenght>)GetValue(ValueStepProperty);
        set => SetValue(ValueStepProperty, value);
    }

    public ValueWithUnit<Lenght> MinValue
    {
        get => (ValueWithUnit<Lenght>)GetValue(MinValueProperty);
        set => SetValue(MinValueProperty, value);
    }

    public ValueWithUnit<Lenght> MaxValue
    {
        get => (ValueWithUnit<Lenght>)GetValue(MaxValueProperty);
        set => SetValue(MaxValueProperty, value);
    }

    public ValueWithUnit<Lenght> StepValue
    {
        get => (ValueWithUnit<Lenght>)GetValue(StepValueProperty);
        set => SetValue(StepValueProperty, value);
    }

    /// <summary>
    /// The distinct values of ValueText; false when an entry is not a number.
    /// </summary>
    public bool GetOptions(out List<double> output)
    {
        return (ValueText ?? string.Empty).GetOptions(out output);
    }

    /// <summary>
    /// Writes min, min + step, ... up to max into ValueText, in the display unit the boxes show;
    /// without a positive step, or with max below min, only min is written.
    /// </summary>
    private void FillButton_Click(object sender, RoutedEventArgs e)
    {
        ValueMin.Value.TryParseToDouble(out double min);
        ValueMax.Value.TryParseToDouble(out double max);
        ValueStep.Value.TryParseToDouble(out double step);
        var values = new List<string> { min.ToString(CultureInfo.InvariantCulture) };
        if (step > 0)
        {
            for (int i = 1; min + i * step <= max + step * 1e-9; i++)
            {
                values.Add((min + i * step).ToString(CultureInfo.InvariantCulture));
            }
        }
        SetCurrentValue(ValueTextProperty, string.Join("; ", values));
    }
}
