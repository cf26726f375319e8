/*
 * Places one text label on a canvas next to an anchor point, taking the offset from the requested
 * horizontal and vertical alignment. The constructor stores the anchor and alignment and then
 * calls DrawText at once. Building the model therefore already adds a TextBlock to the canvas and
 * records its final top-left corner in Position.
 */
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Helpers;
using BelveZa.Concrete.Library.Models.Drawings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement
{
    public class MeasurementsTextModel
    {
        internal double xPosition;
        internal double yPosition;
        internal VerticalAlignment textBlockVerticalAligment;
        internal HorizontalAlignment textBlockHorizontalAligment;
        private Canvas _Canvas;

        public TextBlock textBlock { get; set; }
        internal double FontSize { get; }
        public double XPosition => xPosition;
        public double YPosition => yPosition;
        public Coordinate Position { get; set; }
        public MeasurementsTextModel(Canvas canvas, double XCenter, double YCenter, HorizontalAlignment horizontalAligment, VerticalAlignment verticalAligment, string text = "Error, Text is Missing", double fontSize = 14)
        {
            FontSize = fontSize;
            xPosition = XCenter;
            yPosition = YCenter;
            textBlockVerticalAligment = verticalAligment;
            textBlockHorizontalAligment = horizontalAligment;
            _Canvas = canvas;
            DrawText(text);
        }

        public void DrawText(string text)
        {
            textBlock = new TextBlock();
            // Text holding _{ markers goes through the subscript extension; plain text is set
            // directly.
            if (text.Contains("_{"))
                textBlock.SetTextWithSubscript(text);
            else
                textBlock.Text = text;
            textBlock.FontSize = FontSize;
            textBlock.Foreground = Brushes.Black;
            double offSetForStroke = 2;

            // Size is measured on the plain text with the _{ and } markers stripped, not on the
            // formatted block.
            var textSize = CanvasDrawingHelpers.MeasureString(
                new TextBlock { Text = text.Replace("_{", "").Replace("}", ""), FontSize = FontSize });

            // Bottom puts the text above the anchor; with height 19 the top is Y - 19 - 2. Center
            // shifts it up by about 0.6 of the height, and Top shifts it up by 0.3 of the height
            // less 2 px.
            if (textBlockVerticalAligment == VerticalAlignment.Bottom)
            {
                Canvas.SetTop(textBlock, YPosition - Math.Ceiling(textSize.Height) - offSetForStroke);
            }
            else if (textBlockVerticalAligment == VerticalAlignment.Center)
            {
                Canvas.SetTop(textBlock, YPosition - textSize.Height / 2 - textSize.Height * 0.1);
            }
            else if (textBlockVerticalAligment == VerticalAlignment.Top)
            {
                Canvas.SetTop(textBlock, YPosition - Math.Ceiling(textSize.Height) * 0.3 + offSetForStroke);
            }

            // Left starts the text 2 px right of the anchor, Right ends it 2 px left of it, and
            // Center splits the width evenly. Stretch sets no position, so GetLeft or GetTop then
            // returns NaN.
            if (textBlockHorizontalAligment == HorizontalAlignment.Left)
            {
                Canvas.SetLeft(textBlock, XPosition + offSetForStroke);
            }
            else if (textBlockHorizontalAligment == HorizontalAlignment.Center)
            {
                Canvas.SetLeft(textBlock, XPosition - textSize.Width / 2);
            }
            else if (textBlockHorizontalAligment == HorizontalAlignment.Right)
            {
                Canvas.SetLeft(textBlock, XPosition - textSize.Width - offSetForStroke);
            }
            // Each DrawText call adds a new TextBlock; earlier ones stay on the canvas, while
            // textBlock refers only to the latest.
            _Canvas.Children.Add(textBlock);
            Position = new Coordinate(Canvas.GetLeft(textBlock), Canvas.GetTop(textBlock));
        }
    }
}
