/*
 * Creates a text label on a canvas and places it relative to an anchor point by a horizontal and a
 * vertical alignment. The constructor stores the anchor, the alignments and the canvas, then calls
 * DrawText. DrawText builds a TextBlock, measures it with CanvasDrawingHelpers.MeasureString and
 * sets Canvas.Top and Canvas.Left from the measured size. It then adds the block to the canvas and
 * records the resulting top-left corner in Position.
 */
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Drawings.Measurement
{
    public class MeasurementsTextModel
    {
        private Canvas _Canvas;
        internal double xPosition;
        internal double yPosition;
        internal TextBlockVerticalAligment textBlockVerticalAligment;
        internal TextBlockHorizontalAligment textBlockHorizontalAligment;

        public TextBlock textBlock { get; set; }
        internal double FontSize => 15;

        public double XPosition => xPosition;
        public double YPosition => yPosition;

        public MiviZo.Steel.Library.Models.Geometry.Coordinate Position { get; set; }
        public MeasurementsTextModel(Canvas canvas, double xCenter, double yCenter, TextBlockHorizontalAligment horizontalAligment, TextBlockVerticalAligment verticalAligment, string text = "Error, Text is Missing")
        {
            xPosition = xCenter;
            yPosition = yCenter;

            textBlockVerticalAligment = verticalAligment;
            textBlockHorizontalAligment = horizontalAligment;
            _Canvas = canvas;
            DrawText(text);
        }
        /// <summary>
        /// Each call adds a new TextBlock to the canvas and replaces the textBlock reference. A
        /// label added by an earlier call stays on the canvas.
        /// </summary>
        public void DrawText(string text)
        {
            textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.FontSize = FontSize;
            textBlock.Foreground = Brushes.Black;

            var textPadding = 2;

            // The text is measured before it is placed, so the offsets below use its own width and
            // height at font size 15.
            Size size = CanvasDrawingHelpers.MeasureString(textBlock);
            // Bottom puts the text wholly above the anchor. Center lifts it by half its height
            // plus 10 percent; for example, height 20 at anchor 50 gives top 38. Top raises it by
            // 30 percent of the rounded-up height, then lowers it by 4.
            if (textBlockVerticalAligment == TextBlockVerticalAligment.Bottom)
            {
                Canvas.SetTop(textBlock, YPosition - Math.Ceiling(size.Height) - 0);
            }
            else if (textBlockVerticalAligment == TextBlockVerticalAligment.Center)
            {
                Canvas.SetTop(textBlock, YPosition - size.Height / 2 - size.Height * 0.1);

            }
            else if (textBlockVerticalAligment == TextBlockVerticalAligment.Top)
            {
                Canvas.SetTop(textBlock, YPosition - Math.Ceiling(size.Height) * 0.3 + textPadding * 2);
            }
            // Left starts 2 units right of the anchor and Right ends 2 units left of it. Center
            // centres the text; for example, width 40 at anchor 100 gives left 80. With Unknown,
            // no position is set on that axis.
            if (textBlockHorizontalAligment == TextBlockHorizontalAligment.Left)
            {
                Canvas.SetLeft(textBlock, XPosition + textPadding);
            }
            else if (textBlockHorizontalAligment == TextBlockHorizontalAligment.Center)
            {
                Canvas.SetLeft(textBlock, XPosition - size.Width / 2);
            }
            else if (textBlockHorizontalAligment == TextBlockHorizontalAligment.Right)
            {
                Canvas.SetLeft(textBlock, XPosition - size.Width - textPadding);
            }

            _Canvas.Children.Add(textBlock);

            // Position is read back from the attached properties, so an axis left unset by an
            // Unknown alignment yields NaN here.
            Position = new MiviZo.Steel.Library.Models.Geometry.Coordinate(Canvas.GetLeft(textBlock), Canvas.GetTop(textBlock));
        }
    }
}
