using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ZenraTor.WPF.Library.Adorners;

/// <summary>
/// Draws a grey hint text over the adorned element, starting at its padding; clicks pass through to
/// the element.
/// </summary>
public abstract class TextAdorner : Adorner
{
    private readonly string _text;

    protected TextAdorner(UIElement adornedElement, string text) : base(adornedElement)
    {
        _text = text ?? string.Empty;
        IsHitTestVisible = false;
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var element = AdornedElement as FrameworkElement;
        var fontFamily = element is Control c ? c.FontFamily : element is TextBlock t ? t.FontFamily : SystemFonts.MessageFontFamily;
        var fontSize = element is Control c2 ? c2.FontSize : element is TextBlock t2 ? t2.FontSize : SystemFonts.MessageFontSize;
        var padding = element is Control c3 ? c3.Padding : element is TextBlock t3 ? t3.Padding : new Thickness();

        var text = new FormattedText(_text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(fontFamily, FontStyles.Italic, FontWeights.Normal, FontStretches.Normal), fontSize, Brushes.Gray,
            VisualTreeHelper.GetDpi(this).PixelsPerDip);
        drawingContext.DrawText(text, new Point(padding.Left + 2, padding.Top));
    }
}

/// <summary>
/// Hint shown by <see cref="Services.WatermarkService"/> while a text box or text block is empty.
/// </summary>
public class WatermarkAdorner : TextAdorner
{
    public WatermarkAdorner(UIElement adornedElement, string watermark) : base(adornedElement, watermark)
    {
    }
}

/// <summary>
/// Text shown by <see cref="Services.NullOrEmptyTextService"/> while a text block has no text.
/// </summary>
public class NullOrEmptyTextAdorner : TextAdorner
{
    public NullOrEmptyTextAdorner(UIElement adornedElement, string displayText) : base(adornedElement, displayText)
    {
    }
}
