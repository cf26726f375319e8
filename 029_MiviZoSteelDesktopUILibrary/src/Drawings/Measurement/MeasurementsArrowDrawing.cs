/*
 * Draws a measurement line from a start point to an end point as a WPF shape, with an open
 * arrowhead at the start. The four coordinates are fixed at construction, and Default sets a black
 * 1-unit stroke. Each read of DefiningGeometry rebuilds the line. When every coordinate is a
 * number, it also adds two barbs meeting at the start point.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MiviZo.Steel.DesktopUI.Library.Drawings.Measurement
{
    public class MeasurementsArrowDrawing : Shape
    {
        private double _startX;
        private double _startY;
        private double _endX;
        private double _endY;

        public double CanvasHeight { get; set; }
        public double CanvasWidth { get; set; }
        public MeasurementsArrowDrawing(double startX, double startY, double endX, double endY)
        {
            _startX = startX;
            _startY = startY;
            _endX = endX;
            _endY = endY;
            Default();
        }

        public void Default()
        {
            StrokeThickness = 1;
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
                context.BeginFigure(new Point(_startX, _startY), true, true);

                context.LineTo(new Point(_endX, _endY), false, false);

                // If any coordinate is NaN, only the line figure is emitted and the arrowhead is
                // skipped.
                if (!(double.IsNaN(_startX) || double.IsNaN(_startY) || double.IsNaN(_endX) || double.IsNaN(_endY)))
                {
                    Point _end = new Point(_endX, _endY);
                    Point _start = new Point(_startX, _startY);

                    double dx = _start.X - _end.X;
                    double dy = _start.Y - _end.Y;

                    // The unit vector points from the end toward the start, so subtracting it
                    // moves back along the line from the tip.
                    double length = Math.Sqrt(dx * dx + dy * dy);

                    double unitDx = dx / length;
                    double unitDy = dy / length;

                    double arrowLength = 4;
                    double arrowWidth = 2;

                    // Each barb ends arrowLength back along the line and arrowLength / arrowWidth
                    // to one side. Example: start (0,0) and end (10,0) give unit (-1,0), so the
                    // barbs end at (4,-2) and (4,2). This forms a head at the start that opens
                    // toward the end.
                    Point endArrow1 = new Point(System.Convert.ToDouble(_start.X - unitDx * arrowLength - unitDy * arrowLength / arrowWidth),
                                                System.Convert.ToDouble(_start.Y - unitDy * arrowLength + unitDx * arrowLength / arrowWidth));

                    Point endArrow2 = new Point(System.Convert.ToDouble(_start.X - unitDx * arrowLength + unitDy * arrowLength / arrowWidth),
                                                System.Convert.ToDouble(_start.Y - unitDy * arrowLength - unitDx * arrowLength / arrowWidth));

                    // Each barb is its own figure starting at the tip, so the two strokes meet
                    // only at the start point.
                    context.BeginFigure(_start, true, true);
                    context.LineTo(endArrow1, false, false);

                    context.BeginFigure(_start, true, true);
                    context.LineTo(endArrow2, false, false);
                }
            }
            return geometry;
        }
    }
}
