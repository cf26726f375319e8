/*
 * Shows a rebar cross-section geometry as a solid black shape, or, when makeTransparent is set, as
 * a 0.4-thick black outline with a transparent fill.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes
{
    internal class RebarCrossSectionShape : Shape
    {
        internal RebarCrossSectionShape(Geometry geometry, bool makeTransparent = false)
        {
            // The solid default sets no stroke, so only the filled area shows.
            Fill = Brushes.Black;

            if (makeTransparent)
            {
                StrokeThickness = 0.4;
                Stroke = Brushes.Black;
                Fill = Brushes.Transparent;
            }
            DefiningGeometry = geometry;
        }

        protected override Geometry DefiningGeometry { get; }
    }
}
