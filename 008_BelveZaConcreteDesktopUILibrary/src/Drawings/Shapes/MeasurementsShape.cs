/*
 * Pairs a measurement geometry, stroked and filled black, with a text label that is also made
 * black, and puts both on a canvas together.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes
{
    internal class MeasurementsShape : Shape
    {
        internal MeasurementsShape(Geometry geometry, TextBlock textBlock)
        {
            StrokeThickness = 1;
            Stroke = Brushes.Black;
            Fill = Brushes.Black;
            DefiningGeometry = geometry;
            TextBlock = textBlock;
            textBlock.Foreground = Brushes.Black;
        }

        protected override Geometry DefiningGeometry { get; }
        private TextBlock TextBlock { get; }

        /// <summary>
        /// The shape goes first, so with equal Z-index the label renders above it; the label's
        /// position comes from whatever canvas properties it already carries.
        /// </summary>
        internal void AddThisShapeToCanvas(Canvas canvas)
        {
            canvas.Children.Add(this);
            canvas.Children.Add(TextBlock);
        }
    }
}
