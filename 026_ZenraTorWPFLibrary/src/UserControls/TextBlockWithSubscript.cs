using System.Windows;
using System.Windows.Controls;
using ZenraTor.WPF.Library.Extension;

namespace ZenraTor.WPF.Library.UserControls;

/// <summary>
/// A TextBlock that shows subscripts: SubscriptText is markup such as "f_{ck}", and Subscript is a
/// subscript put after the block's Text, e.g. Text="f" Subscript="ck".
/// </summary>
public class TextBlockWithSubscript : TextBlock
{
    public static readonly DependencyProperty SubscriptTextProperty =
        DependencyProperty.Register(nameof(SubscriptText), typeof(string), typeof(TextBlockWithSubscript),
            new PropertyMetadata(string.Empty, OnSubscriptTextChanged));

    public static readonly DependencyProperty SubscriptProperty =
        DependencyProperty.Register(nameof(Subscript), typeof(string), typeof(TextBlockWithSubscript),
            new PropertyMetadata(string.Empty, OnSubscriptChanged));

    /// <summary>
    /// The plain text that Subscript is put after, kept once the subscript has replaced the content.
    /// </summary>
    private string? _mainText;

    public string SubscriptText
    {
        get => (string)GetValue(SubscriptTextProperty);
        set => SetValue(SubscriptTextProperty, value);
    }

    public string Subscript
    {
        get => (string)GetValue(SubscriptProperty);
        set => SetValue(SubscriptProperty, value);
    }

    private static void OnSubscriptTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var textBlock = (TextBlockWithSubscript)d;
        textBlock.SetTextWithSubscript(textBlock.SubscriptText);
    }

    private static void OnSubscriptChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var textBlock = (TextBlockWithSubscript)d;
        textBlock._mainText ??= textBlock.Text;
        if (string.IsNullOrEmpty(textBlock.Subscript))
        {
            textBlock.Text = textBlock._mainText;
        }
        else
        {
            textBlock.SetTextWithSubscript(textBlock._mainText + "_{" + textBlock.Subscript + "}");
        }
    }
}
