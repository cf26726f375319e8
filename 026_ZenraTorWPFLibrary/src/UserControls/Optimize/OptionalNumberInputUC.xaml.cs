using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace ZenraTor.WPF.Library.UserControls.Optimize;

/// <summary>
/// A labelled number picked from ValueMin to ValueMax in steps of ValueStep, or typed; the text is
/// InputText.
/// </summary>
public partial class OptionalNumberInputUC : UserControl
{
    /// <summary>
    /// InputText binds two-way by default, so typed or picked text flows back to the source.
    /// </summary>
    public static readonly DependencyProperty InputTextProperty =
        DependencyProperty.Register(nameof(InputText), typeof(string), typeof(OptionalNumberInputUC),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty LabelTextProperty =
        DependencyProperty.Register(nameof(LabelText), typeof(string), typeof(OptionalNumberInputUC), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Min, Max and Step share one callback, and each change rebuilds the list. Defaults raise no
    /// change, so the list stays empty until one of them is set.
    /// </summary>
    public static readonly DependencyProperty ValueMinProperty =
        DependencyProperty.Register(nameof(ValueMin), typeof(double), typeof(OptionalNumberInputUC), new PropertyMetadata(0.0, OnRangeChanged));

    public static readonly DependencyProperty ValueMaxProperty =
        DependencyProperty.Register(nameof(ValueMax), typeof(double), typeof(OptionalNumberInputUC), new PropertyMetadata(0.0, OnRangeChanged));

    public static readonly DependencyProperty ValueStepProperty =
        DependencyProperty.Register(nameof(ValueStep), typeof(double), typeof(OptionalNumberInputUC), new PropertyMetadata(1.0, OnRangeChanged));

    public OptionalNumberInputUC()
    {
        InitializeComponent();
    }

    public string InputText
    {
        get => (string)GetValue(InputTextProperty);
        set => SetValue(InputTextProperty, value);
    }

    public string LabelText
    {
        get => (string)GetValue(LabelTextProperty);
        set => SetValue(LabelTextProperty, value);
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

    /// <summary>
    /// Lists ValueMin, ValueMin + ValueStep, ... up to ValueMax; without a positive step only
    /// ValueMin is listed.
    /// </summary>
    private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var input = (OptionalNumberInputUC)d;
        input.NumberBox.Items.Clear();
        // The invariant culture keeps a decimal point, whatever the UI culture is.
        input.NumberBox.Items.Add(input.ValueMin.ToString(CultureInfo.InvariantCulture));
        // A zero or negative step would never reach ValueMax.
        if (input.ValueStep <= 0)
        {
            return;
        }

        // Each entry is ValueMin + i * ValueStep, so rounding errors do not add up. The small
        // tolerance keeps an end value that rounds just above the limit: with min 0, step 0.1 and
        // max 0.3, 3 * 0.1 gives 0.30000000000000004, which is still listed. If ValueMax is below
        // ValueMin, only ValueMin is listed.
        for (int i = 1; input.ValueMin + i * input.ValueStep <= input.ValueMax + input.ValueStep * 1e-9; i++)
        {
            input.NumberBox.Items.Add((input.ValueMin + i * input.ValueStep).ToString(CultureInfo.InvariantCulture));
        }
    }
}
