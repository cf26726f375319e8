/*
 * Adds a fire-exposure marker to a section canvas: red lines along the exposed sides, plus a
 * white, black-bordered label in the centre. The public SetDrawing picks an overload by the
 * runtime type of the settings. Time settings draw lines on the sides chosen by the fire exposure
 * and label the duration with R before the converted time. Temperature settings draw no lines and
 * label the temperature followed by a degree sign. Every position comes from the canvas's
 * ActualWidth and ActualHeight, so the canvas must already be laid out; before layout both are
 * zero and everything lands at the origin.
 */
using BelveZa.Steel.Library.Models.Settings;
using GarveZa.Library;
using GarveZa.Library.Units;

using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace BelveZa.Steel.DesktopUI.Library.Services;
public class FireDrawingServices
{
    public void SetDrawing(Canvas sectionCanvas, FireSettings fireSettings, IUnitConverter<Time> unitConverter,  double fireTextFontSize = 12)
    {
        // Any other FireSettings subtype, and null, match no case, so nothing is added.
        switch(fireSettings)
        {
            case FireTimeSettings f_time:
                SetDrawing(sectionCanvas, f_time, unitConverter, fireTextFontSize);
                break;
            case FireTemperatureSettings f_temp:
                SetDrawing(sectionCanvas, f_temp, fireTextFontSize);
                break;
        }
    }

    private void SetDrawing(Canvas sectionCanvas, FireTimeSettings fireSettings, IUnitConverter<Time> unitConverter, double fireTextFontSize)
    {
        FireOnSectionSettings fireOnSectionSettings = new(
            fireSettings.FireExposure.FireTopSide,
            fireSettings.FireExposure.FireBottomSide,
            fireSettings.FireExposure.FireRightSide,
            fireSettings.FireExposure.FireLeftSide);

        // The four-flag constructor always sets ShowFireOnSides to true, so this branch always
        // runs. When no side is exposed the shape has no lines, but the label is still added.
        if (fireOnSectionSettings.ShowFireOnSides)
        {
            
            var fireDrawing = new FireOnSectionDrawing(sectionCanvas.ActualHeight, sectionCanvas.ActualWidth, fireOnSectionSettings);
            sectionCanvas.Children.Add(fireDrawing);

            var fireText = "R" + unitConverter.GetDisplayString(fireSettings.FireTime, false);
            SetTextOnCanvas(sectionCanvas, fireText, fireTextFontSize);
        }
        
    }

    private void SetDrawing(Canvas sectionCanvas, FireTemperatureSettings fireSettings, double fireTextFontSize)
    {
        // With all flags false the geometry is empty. The shape is added anyway, and only the
        // temperature label shows.
        FireOnSectionSettings fireOnSectionSettings = new(false, false, false, false);

        var fireDrawing = new FireOnSectionDrawing(sectionCanvas.ActualHeight, sectionCanvas.ActualWidth, fireOnSectionSettings);
        sectionCanvas.Children.Add(fireDrawing);

        var fireText = $"{fireSettings.FireTemperature}°";
        SetTextOnCanvas(sectionCanvas, fireText, fireTextFontSize);
    }


    private void SetTextOnCanvas(Canvas sectionCanvas, string fireText, double fontSize)
    {
        var tb = new TextBlock();
        tb.Text = fireText;
        tb.HorizontalAlignment = HorizontalAlignment.Center;
        tb.VerticalAlignment = VerticalAlignment.Center;
        tb.FontSize = fontSize;
        tb.Margin = new Thickness(0);

        var border = new Border();
        border.Child = tb;
        border.Background = Brushes.White;
        border.BorderThickness = new Thickness(0.75);
        border.BorderBrush = Brushes.Black;
        border.Margin = new Thickness(0);

        // The measured text size centres the border. For example, a 200×100 canvas with 40×16 text
        // gives left 80 and top 42; the 0.75 border is not part of the measurement.
        var size = MeasureString(tb);

        Canvas.SetLeft(border, (sectionCanvas.ActualWidth / 2) - (size.Width / 2));
        Canvas.SetTop(border, (sectionCanvas.ActualHeight / 2) - (size.Height / 2));

        sectionCanvas.Children.Add(border);
    }

    /// <summary>
    /// Measures the text on one unwrapped line, using the block's own font family, style, weight,
    /// stretch and size. The pixels-per-dip value is fixed at 1.
    /// </summary>
    internal static Size MeasureString(TextBlock textBlock)
    {
        var formattedText = new FormattedText(
            textBlock.Text,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize,
            Brushes.Black, new NumberSubstitution(),1);

        return new Size(formattedText.Width, formattedText.Height);
    }
}
