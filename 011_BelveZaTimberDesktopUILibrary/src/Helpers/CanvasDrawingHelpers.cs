/*
 * Maps model coordinates onto a WPF Canvas and measures text in pixels. One uniform scale is used
 * for both axes, so shapes keep their proportions. The scale is the smaller of what the width and
 * the height allow, after a margin fraction is removed from each side. The origin is placed at the
 * canvas centre. The static helpers lay out a TextBlock's or TextBox's text with its own font to
 * get the rendered size.
 */
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.Library.Models;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Timber.DesktopUI.Library.Helpers;

public class CanvasDrawingHelpers
{
    /// <summary>
    /// The zero initialisers are always replaced by the constructor; all four bounds are fixed once
    /// the instance is built.
    /// </summary>
    internal double XMin { get; } = 0;

    internal double XMax { get;} = 0;

    internal double YMin { get; } = 0;
    internal double YMax { get; } = 0;

    public CanvasDrawingHelpers(Canvas canvas, double margin, double xMin, double xMax, double yMin, double yMax)
    {
        Canvas = canvas;
        Margin = margin;
        XMin = xMin;
        XMax = xMax;
        YMin = yMin;
        YMax = yMax;
    }

    private Canvas Canvas { get; }
    private double Margin { get; }

    public double XCoordinateToCanvasCoordinate(double x)
    {

        // Only the span of the range matters here; XMin is not used as an offset, so model x = 0
        // always lands at half the canvas width.
        double xDifference = XMax - XMin;

        if (xDifference == 0)
        {
            return 0;
        }

        double scale = getScale();

        // Example with width 400 and scale 280: x = -0.5 gives 60 and x = 0.5 gives 340.
        double canvasX = x * scale + Canvas.ActualWidth / 2;
        return canvasX;
    }

    public double YCoordinateToCanvasCoordinate(double y)
    {
        double yDifference = YMax - YMin;

        if (yDifference == 0)
        {
            // With a zero y range, every y collapses to the vertical centre of the canvas.
            return Canvas.ActualHeight / 2;
        }

        double scale = getScale();

        // Y is not negated, so positive model y is placed below the centre in canvas space.
        double canvasY = y * scale + Canvas.ActualHeight / 2;
        return canvasY;
    }

    /// <summary>
    /// Throws when both ranges are zero; when only one range is zero the other axis's scale is used.
    /// </summary>
    internal double getScale()
    {
        double yDifference = YMax - YMin;
        double yScale = double.NaN;
        if (yDifference != 0)
        {
            // The usable length is the height minus Margin on both sides. With height 300, Margin
            // 0.15 and a range of 0.5: (300 - 90) / 0.5 = 420.
            yScale = (Canvas.ActualHeight - Canvas.ActualHeight * Margin * 2) / yDifference;
        }

        double xDifference = XMax - XMin;
        double xScale = double.NaN;
        if (xDifference != 0)
        {
            xScale = (Canvas.ActualWidth - Canvas.ActualWidth * Margin * 2) / xDifference;
        }

        if (double.IsNaN(xScale) && double.IsNaN(yScale))
            throw new Exception("Unknown x and y scale");
        if (double.IsNaN(xScale))
            return yScale;
        if (double.IsNaN(yScale))
            return xScale;

        // Taking the minimum keeps both axes inside the canvas. With width 400, Margin 0.15 and an
        // x range of 1, xScale is 280, which beats yScale 420.
        double scale = Math.Min(xScale, yScale);
        return scale;
    }

    internal static Size MeasureString(TextBlock textBlock)
    {
        // A pixelsPerDip of 1 measures in device-independent units and ignores display DPI; the
        // brush is only needed to build the text and does not affect size.
        var formattedText = new FormattedText(
            textBlock.Text,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize,
            Brushes.Black,
            new NumberSubstitution(),
            1);

        return new Size(formattedText.Width, formattedText.Height);
    }

    /// <summary>
    /// This does the same measurement as the TextBlock overload but reads the font from a TextBox.
    /// </summary>
    internal static Size MeasureString(TextBox textBlock)
    {
        var formattedText = new FormattedText(
            textBlock.Text,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize,
            Brushes.Black,
            new NumberSubstitution(),
            1);

        return new Size(formattedText.Width, formattedText.Height);
    }

    /// <summary>
    /// This returns the whole FormattedText, so callers can read metrics beyond width and height,
    /// such as the baseline.
    /// </summary>
    internal static FormattedText MeasureStringFormattedText(TextBlock textBlock)
    {
        var formattedText = new FormattedText(
            textBlock.Text,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize,
            Brushes.Black,
            new NumberSubstitution(),
            1);

        return formattedText;
    }
}
