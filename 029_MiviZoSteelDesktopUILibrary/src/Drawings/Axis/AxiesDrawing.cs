/*
 * Draws a pair of dashed reference axes as one WPF shape: a horizontal line at height
 * CenterCoordinate.z from X1 to X2, and a vertical line at CenterCoordinate.y from Y1 to Y2. The
 * constructor stores the values and applies the black dashed style. Each read of DefiningGeometry
 * rebuilds the lines from the current property values.
 */
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Models.Geometry;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MiviZo.Steel.DesktopUI.Library.Drawings.Axis
{
    public class AxiesDrawing : System.Windows.Shapes.Shape
    {
        public Coordinate CenterCoordinate { get; set; }

        /// <summary>
        /// These are plain properties, so changing them after the shape is shown does not by itself
        /// invalidate the shape.
        /// </summary>
        public double X1 { get; set; }
        public double X2 { get; set; }
        public double Y1 { get; set; }
        public double Y2 { get; set; }
        public AxiesDrawing(double xCenter, double yCenter,  double x1, double x2, double y1, double y2)
        {
            CenterCoordinate = new Coordinate(xCenter, yCenter);
            X1 = x1;
            X2 = x2;
            Y1 = y1;
            Y2 = y2;

            Default();
        }

        public void Default()
        {
            StrokeThickness = 1;
            // Dash and gap lengths are multiples of StrokeThickness, so with thickness 1 this
            // gives 4-unit dashes separated by 2-unit gaps.
            StrokeDashArray = new DoubleCollection() { 4, 2 };
            Stroke = Brushes.Black;
            Fill = Brushes.Black;
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                return GenerateGeometry();
            }
        }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                // Each LineTo segment is marked unstroked, so the visible line comes from closing
                // the figure back to its start. The figure is also unfilled.
                context.BeginFigure(new Point(X1, CenterCoordinate.z), false, true);
                context.LineTo(new Point(X2, CenterCoordinate.z), false, false);

                context.BeginFigure(new Point(CenterCoordinate.y, Y1), false, true);
                context.LineTo(new Point(CenterCoordinate.y, Y2),false, false);
            }
            return geometry;
        }
    }
}
