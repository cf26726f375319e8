/*
 * Measures how large a text control's current text renders by building a WPF FormattedText from
 * the control's own font family, style, weight, stretch and size, under the current culture, left
 * to right, at a pixels-per-dip of 1. The two Size overloads differ only in taking a TextBlock or
 * a TextBox. The third returns the FormattedText itself, so a caller can read more than width and
 * height or draw it.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Helpers;

internal class CanvasDrawingHelpers
{
    internal static Size MeasureString(TextBlock textBlock)
    {
        FormattedText formattedText = new FormattedText(
            textBlock.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize, Brushes.Black, new NumberSubstitution(), 1);
        // Width and height come from the laid-out text; the black brush has no effect on the
        // measured size.
        return new Size(formattedText.Width, formattedText.Height);
    }

    internal static Size MeasureString(TextBox textBlock)
    {
        FormattedText formattedText = new FormattedText(
            textBlock.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize, Brushes.Black, new NumberSubstitution(), 1);
        return new Size(formattedText.Width, formattedText.Height);
    }

    internal static FormattedText MeasureStringFormattedText(TextBlock textBlock)
    {
        return new FormattedText(
            textBlock.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize, Brushes.Black, new NumberSubstitution(), 1);
    }
}
