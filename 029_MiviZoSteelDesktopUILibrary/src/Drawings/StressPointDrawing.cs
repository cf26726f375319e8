/*
 * Draws a stress point as a small red dot at (XCenter, YCenter) and keeps the StressPoint model it
 * stands for. Default sets the normal red 2-unit style, HighLight switches to a green 5-unit
 * style, and calling Default again restores the red. The dot is the same two-arc circle as the
 * shear centre marker, rebuilt from the current centre on each read of DefiningGeometry.
 */
using MiviZo.Steel.Library.Models;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MiviZo.Steel.DesktopUI.Library.Drawings
{
    class StressPointDrawing : Shape
    {
        private double _XCenter;
        private double _YCenter;
        public double XCenter
        {
            get { return _XCenter; }
            set { _XCenter = value; }
        }
        public double YCenter
        {
            get { return _YCenter; }
            set { _YCenter = value; }
        }

        public StressPoint StressPoint { get; }

        public StressPointDrawing(double xCenter, double yCenter, StressPoint stressPoint)
        {
            XCenter = xCenter;
            YCenter = yCenter;
            InvalidateVisual();
            Default();
            StressPoint = stressPoint;
        }


        public void Default()
        {
            StrokeThickness = 2;
            Stroke = Brushes.Red;
            Fill = Brushes.Red;
        }
        public void HighLight()
        {
            StrokeThickness = 5;
            Stroke = Brushes.Green;
            Fill = Brushes.Green;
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
                int radius = 1;
                // The two half arcs join opposite corners 2√2 apart. WPF enlarges the radius from
                // 1 to about 1.41 to connect them, so the result is a circle centred on the point.
                Point topLeft = new Point(XCenter - radius, YCenter - radius);
                context.BeginFigure(topLeft, true, true);
                context.ArcTo(new Point(XCenter + radius, YCenter + radius), new Size(radius, radius), 0d, false, SweepDirection.Counterclockwise, true, true);
                context.ArcTo(topLeft, new Size(radius, radius), 0d, false, SweepDirection.Counterclockwise, true, true);
            }
            return geometry;
        }
    }
}
