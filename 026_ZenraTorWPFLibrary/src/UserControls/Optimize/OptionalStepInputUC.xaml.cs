using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ZenraTor.WPF.Library.Extension;

namespace ZenraTor.WPF.Library.UserControls.Optimize;

/// <summary>
/// Input of the values an optimisation tries, typed as a ';'-separated list such as "200; 250; 300",
/// or filled from a minimum, a maximum and a step. MinValue, MaxValue and StepValue are the same
/// three values under the names that some views bind.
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
        DependencyProperty.Register(nameof(ValueMin), typeof(double), typeof(OptionalStepInputUC), new PropertyMetadata(0.0));

    public static readonly DependencyProperty ValueMaxProperty =
        DependencyProperty.Register(nameof(ValueMax), typeof(double), typeof(OptionalStepInputUC), new PropertyMetadata(0.0));

    public static readonly DependencyProperty ValueStepProperty =
        DependencyProperty.Register(nameof(ValueStep), typeof(double), typeof(OptionalStepInputUC), new PropertyMetadata(0.0));

    public static readonly DependencyProperty MinValueProperty =
        DependencyProperty.Register(nameof(MinValue), typeof(double), typeof(OptionalStepInputUC),
            new PropertyMetadata(0.0, (d, e) => d.SetCurrentValue(ValueMinProperty, e.NewValue)));

    public static readonly DependencyProperty MaxValueProperty =
        DependencyProperty.Register(nameof(MaxValue), typeof(double), typeof(OptionalStepInputUC),
            new PropertyMetadata(0.0, (d, e) => d.SetCurrentValue(ValueMaxProperty, e.NewValue)));

    public static readonly DependencyProperty StepValueProperty =
        DependencyProperty.Register(nameof(StepValue), typeof(double), typeof(OptionalStepInputUC),
            new PropertyMetadata(0.0, (d, e) => d.SetCurrentValue(ValueStepProperty, e.NewValue)));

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

    public double ValueMin
    {
        get => (double)GetValue(ValueMinProperty);
        set => SetValue(ValueMinProperty, value);
    }

    public double ValueMax
    {
        get => (double)GetValue(ValueMaxProperty);
        set => SetValue(ValueMaxProperty, value);
    }

    public double ValueStep
    {
        get => (double)GetValue(ValueStepProperty);
        set => SetValue(ValueStepProperty, value);
    }

    public double MinValue
    {
        get => (double)GetValue(MinValueProperty);
        set => SetValue(MinValueProperty, value);
    }

    public double MaxValue
    {
        get => (double)GetValue(MaxValueProperty);
        set => SetValue(MaxValueProperty, value);
    }

    public double StepValue
    {
        get => (double)GetValue(StepValueProperty);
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
    /// Writes min, min + step, ... up to max into ValueText; without a positive step, or with max
    /// below min, only min is written.
    /// </summary>
    private void FillButton_Click(object sender, RoutedEventArgs e)
    {
        var values = new List<string> { ValueMin.ToString(CultureInfo.InvariantCulture) };
        if (ValueStep > 0)
        {
            for (int i = 1; ValueMin + i * ValueStep <= ValueMax + ValueStep * 1e-9; i++)
            {
                values.Add((ValueMin + i * ValueStep).ToString(CultureInfo.InvariantCulture));
            }
        }
        SetCurrentValue(ValueTextProperty, string.Join("; ", values));
    }
}
