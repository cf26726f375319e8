/*
 * Draws a concrete cross-section as a WPF shape with a thin black outline and a gray fill over a
 * caller-supplied geometry. SetNeutralAxisAt can replace that fill with a drawing that marks
 * neutral-axis areas. Because the drawing is used as the fill brush, the section's own geometry
 * clips those areas to the section outline.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes
{
    internal class ConcreteShape : Shape
    {
        internal ConcreteShape(Geometry geometry)
        {
            StrokeThickness = 0.5;
            Stroke = Brushes.Black;
            Fill = Brushes.Gray;
            DefiningGeometry = geometry;
        }

        protected override Geometry DefiningGeometry { get; }

        /// <summary>
        /// Reads the current Fill for the background before Fill is replaced with the new brush.
        /// The children draw in the order they are added, so the translucent lambda area lies over
        /// the background and the dashed outline sits on top.
        /// </summary>
        internal void SetNeutralAxisAt(Rect neutralAxisArea, Rect lambdaNeutralAxisArea)
        {
            var fillBrush = new SolidColorBrush(Colors.Blue)
            {
            };
            fillBrush.Opacity = 0.3;
            var LambdafillBrush = fillBrush;

            // The dash pattern is in multiples of the pen thickness: 5 on and 6 off at thickness
            // 1.
            var pen = new Pen(Brushes.Black, 1.0)
            {
                DashStyle = new DashStyle(new List<double> { 5, 6 }, 0),
            };
            var lambdaPen = new Pen(Brushes.Black, pen.Thickness);
            var backgroundPen = new Pen(Fill, pen.Thickness);

            // Stretch None with top-left alignment paints the drawing at its own scale, pinned to
            // the top-left corner of the brush area.
            var baseRectangle = new DrawingBrush()
            {
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top,
                Stretch = Stretch.None,
            };
            // This huge rectangle from the origin covers the whole section with the old fill. It
            // also anchors the drawing's bounds near (0, 0), so the area rectangles keep their
            // coordinates instead of being shifted to the brush corner.
            var baseRectangle1 = new GeometryDrawing()
            {
                Brush = Fill,
                Geometry = new RectangleGeometry(new Rect(0, 0, 99999, 99999)),
                Pen = backgroundPen
            };

            var lambdaRect = new GeometryDrawing()
            {
                Brush = LambdafillBrush,
                Geometry = new RectangleGeometry(lambdaNeutralAxisArea),
                Pen = lambdaPen,
            };

            var rect = new GeometryDrawing()
            {
                Geometry = new RectangleGeometry(neutralAxisArea),
                Pen = pen,
            };

            var group = new DrawingGroup();
            group.Children.Add(baseRectangle1);
            group.Children.Add(lambdaRect);
            group.Children.Add(rect);

            baseRectangle.Drawing = group;
            Fill = baseRectangle;
        }
    }
}
