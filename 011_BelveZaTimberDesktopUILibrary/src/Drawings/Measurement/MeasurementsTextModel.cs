/*
 * Creates a black text label, measures it, places it on a canvas around an anchor point according
 * to the two alignment values, and adds it to the canvas. The constructor draws straight away, so
 * each new instance adds one label to the canvas. A later DrawText call adds another TextBlock and
 * repoints textBlock at it; the earlier one stays on the canvas. Position records the top-left
 * corner the label was given.
 */
using BelveZa.Timber.DesktopUI.Library.Enums;
using BelveZa.Timber.DesktopUI.Library.Helpers;
using BelveZa.Timber.Library.Models;

using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Timber.DesktopUI.Library.Drawings.Measurement
{
    public class MeasurementsTextModel
    {
        public TextBlock textBlock { get; set; }
        internal double xPosition;
        internal double yPosition;
        internal TextBlockVerticalAligment textBlockVerticalAligment;
        internal TextBlockHorizontalAligment textBlockHorizontalAligment;
        Canvas _Canvas;
        /// <summary>
        /// The label size is fixed at 15 and cannot be set.
        /// </summary>
        internal double FontSize { get { return 15; } }
        public double XPosition { get { return xPosition; } }
        public double YPosition { get { return yPosition; } }

        public Coordinate Position { get; set; }

        public MeasurementsTextModel(Canvas canvas, double XCenter, double YCenter,
            TextBlockHorizontalAligment horizontalAligment, TextBlockVerticalAligment verticalAligment,
            string text = "Error, Text is Missing")
        {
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
            textBlock.Text = text;
            textBlock.FontSize = FontSize;
            textBlock.Foreground = Brushes.Black;

            double offset = 2;

            // The label is measured before it is placed, because every offset below depends on its
            // rendered size.
            Size textSize = CanvasDrawingHelpers.MeasureString(textBlock);

            if (textBlockVerticalAligment == TextBlockVerticalAligment.Bottom)
            {
                // Bottom puts the text above the anchor. With y = 100 and height 19.6, the top is
                // 100 − 20 − 2 = 78.
                Canvas.SetTop(textBlock, YPosition - Math.Ceiling(textSize.Height) - offset);
            }
            else if (textBlockVerticalAligment == TextBlockVerticalAligment.Center)
            {
                // Center raises the label by half its height plus another 10% of its height.
                Canvas.SetTop(textBlock, YPosition - textSize.Height / 2 - textSize.Height * 0.1);
            }
            else if (textBlockVerticalAligment == TextBlockVerticalAligment.Top)
            {
                // Top puts the text mostly below the anchor: it is raised by 20% of the rounded
                // height, then lowered by the 2-unit offset.
                Canvas.SetTop(textBlock, YPosition - Math.Ceiling(textSize.Height) * 0.2 + offset);
            }

            if (textBlockHorizontalAligment == TextBlockHorizontalAligment.Left)
            {
                // Left makes the text start 2 units to the right of the anchor; Right, below,
                // makes it end 2 units to the left.
                Canvas.SetLeft(textBlock, XPosition + offset);
            }
            else if (textBlockHorizontalAligment == TextBlockHorizontalAligment.Center)
            {
                Canvas.SetLeft(textBlock, XPosition - textSize.Width / 2);
            }
            else if (textBlockHorizontalAligment == TextBlockHorizontalAligment.Right)
            {
                Canvas.SetLeft(textBlock, XPosition - textSize.Width - offset);
            }

            _Canvas.Children.Add(textBlock);
            // With an Unknown alignment no position is set, so WPF's NaN default ends up in
            // Position.
            Position = new Coordinate(Canvas.GetLeft(textBlock), Canvas.GetTop(textBlock));
        }
    }
}
