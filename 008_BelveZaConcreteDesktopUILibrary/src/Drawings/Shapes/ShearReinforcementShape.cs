/*
 * Draws a stirrup geometry as a 1-unit black outline; the transparent fill leaves the interior
 * see-through while keeping it hit-testable.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes
{
    internal class ShearReinforcementShape : Shape
    {
        internal ShearReinforcementShape(Geometry geometry)
        {
            StrokeThickness = 1.0;
            Stroke = Brushes.Black;
            Fill = Brushes.Transparent;
            DefiningGeometry = geometry;
        }

        protected override Geometry DefiningGeometry { get; }
    }
}
