/*
 * Measures text for WPF controls and maps model coordinates onto a canvas. The static methods
 * build a FormattedText from a control's text and font settings. An instance holds a canvas, a
 * margin fraction and the model's bounding box. getScale picks one uniform scale so the box fits
 * inside the canvas after the margins. The two coordinate methods use that scale to centre the box
 * and flip the Y axis, so larger model Y is drawn higher.
 */
using MiviZo.Steel.Library.Models.Geometry;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Helpers
{
    public class CanvasDrawingHelpers
    {
        /// <summary>
        /// The size comes from laying out the text with no width limit, using the block's font
        /// family, style, weight, stretch and size, the current culture and a pixels-per-dip of 1.
        /// </summary>
        internal static Size MeasureString(TextBlock textBlock)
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

        private Canvas Canvas { get; }
        private double Margin { get; }
        private double XMin { get; }
        private double XMax { get; }
        private double YMin { get; }
        private double YMax { get; }

        public CanvasDrawingHelpers(Canvas canvas, double margin, double xMin, double xMax, double yMin, double yMax)
        {
            Canvas = canvas;
            Margin = margin;
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
        }

        /// <summary>
        /// Shifts so the box's midpoint lands at the canvas centre. With width 400, X range -50..50
        /// and scale 2.4, scaledCenter is 0 and x = 50 maps to 50 * 2.4 + 200 = 320. A zero-width X
        /// range returns 0 without scaling, but getScale still throws when only the Y range is
        /// zero.
        /// </summary>
        public double XCoordinateToCanvasCoordinate(double x)
        {
            if (XMax - XMin == 0)
                return 0;
            var scale = getScale();
            var scaledCenter = (XMax + XMin) * scale / 2d;
            var coordinate = x * scale + Canvas.ActualWidth / 2d - scaledCenter;
            return coordinate;
        }

        /// <summary>
        /// Canvas Y grows downward, so the scaled value is subtracted from the height. With height
        /// 300, Y range 0..100 and scale 2.4, scaledCenter is 120, y = 100 maps to 300 - (240 +
        /// 150) + 120 = 30, and y = 0 maps to 270. A zero-height Y range returns the vertical
        /// middle.
        /// </summary>
        public double YCoordinateToCanvasCoordinate(double y)
        {
            if (YMax - YMin == 0)
                return Canvas.ActualHeight / 2d;
            var scale = getScale();
            var scaledCenter = (YMax + YMin) * scale / 2d;
            var coordinate = Canvas.ActualHeight - (y * scale + Canvas.ActualHeight / 2d) + scaledCenter;
            return coordinate;
        }

        /// <summary>
        /// Margin is a fraction of the canvas size taken off each side. With a 400 x 300 canvas,
        /// margin 0.1 and the ranges above, the X scale is (400 - 80) / 100 = 3.2 and the Y scale
        /// is (300 - 60) / 100 = 2.4. The smaller wins, so both axes keep the same proportions.
        /// Throws if either range has zero length.
        /// </summary>
        public double getScale()
        {
            var deltaY = YMax - YMin;
            var yScale = double.NaN;
            if (deltaY != 0)
            {
                yScale = (Canvas.ActualHeight - Canvas.ActualHeight * Margin * 2) / deltaY;
            }

            var deltaX = XMax - XMin;
            var xScale = double.NaN;
            if (deltaX != 0)
            {
                xScale = (Canvas.ActualWidth - Canvas.ActualWidth * Margin * 2) / deltaX;
            }

            if (double.IsNaN(xScale) && double.IsNaN(yScale))
                throw new Exception("Unknown x and y scale");
            if (double.IsNaN(xScale))
                throw new Exception("Unknown x scale");
            if (double.IsNaN(yScale))
                throw new Exception("Unknown y scale");
            return Math.Min(xScale, yScale);
        }
    }
}
