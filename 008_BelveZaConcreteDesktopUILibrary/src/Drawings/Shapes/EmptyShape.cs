/*
 * Wraps a given geometry as a WPF shape with a 1-unit black stroke and no fill unless the caller
 * sets one.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes
{
    internal class EmptyShape : Shape
    {
        internal EmptyShape(Geometry geometry)
        {
            StrokeThickness = 1;
            Stroke = Brushes.Black;
            DefiningGeometry = geometry;
        }

        protected override Geometry DefiningGeometry { get; }
    }
}
