/*
 * Draws a circular marker at a canvas point and places a text label beside it, on the side that
 * faces the canvas centre. The circle is the shape's geometry and its size comes from the font
 * size. DrawText separately builds a TextBlock, measures it, centres it vertically on the point
 * and adds it to the canvas children.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DaldaVo.Graphics.Library.Extensions;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.SectionalForces.Shapes
{
    internal class SectionalForcesDescription : Shape
    {
        internal SectionalForcesDescription(Coordinate canvasCoordinate, double fontSize = 15)
        {
            CanvasCoordinate = canvasCoordinate;
            FontSize = fontSize;
            Default();
        }

        Coordinate CanvasCoordinate { get; }
        double FontSize { get; }
        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        public void DrawText(Canvas canvas, string text)
        {
            // This needs a laid-out canvas. ActualWidth is 0 before layout, so any point with a
            // non-negative X is then labelled on the right.
            if (CanvasCoordinate.X >= canvas.ActualWidth/2)
            {
                DrawTextRight(canvas, text);
            }
            else
            {
                DrawTextLeft(canvas, text);
            }
        }

        public void DrawTextLeft(Canvas canvas, string text)
        {
            TextBlock textBlock = CreateTextBlock(text);
            // Subtracting half the measured height centres the text vertically on the point.
            Canvas.SetTop(textBlock, CanvasCoordinate.Y - GeometryHelpers.MeasureString(textBlock).Height / 2);
            // The text's right edge ends 5 pixels left of the point. For example, X = 100 with a
            // text width of 30 puts the left edge at 65.
            Canvas.SetLeft(textBlock, CanvasCoordinate.X - GeometryHelpers.MeasureString(textBlock).Width - 5);
            canvas.Children.Add(textBlock);
        }

        public void DrawTextRight(Canvas canvas, string text)
        {
            TextBlock textBlock = CreateTextBlock(text);
            Canvas.SetTop(textBlock, CanvasCoordinate.Y - GeometryHelpers.MeasureString(textBlock).Height / 2);
            Canvas.SetLeft(textBlock, CanvasCoordinate.X + 5);
            canvas.Children.Add(textBlock);
        }

        private TextBlock CreateTextBlock(string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Foreground = Brushes.Black;
            // A font size of 0 keeps the TextBlock's default size.
            if (FontSize != 0)
            {
                textBlock.FontSize = FontSize;
            }
            textBlock.Text = textBlock.SetTextWithSubscript(text);
            return textBlock;
        }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                GeometryHelpers.AddCircleRound(context, CanvasCoordinate.X, CanvasCoordinate.Y, GetSize());
            }

            return geometry;
        }

        private double GetSize()
        {
            // The marker size follows the font size (15 gives 30). A font size of 0 falls back to
            // a fixed 22.
            if (FontSize != 0)
            {
                return FontSize * 2;
            }
            else
            {
                return 22;
            }
        }

        private void Default()
        {
            StrokeThickness = 1.1;
            Stroke = Brushes.Black;
        }
    }
}
