/*
 * Draws the shear centre as a small filled red dot. The constructor stores the centre and applies
 * the red style. Each read of DefiningGeometry builds the dot from the current XCenter and
 * YCenter.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MiviZo.Steel.DesktopUI.Library.Drawings
{
    class ShearCenterDrawing : Shape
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
        public ShearCenterDrawing(double xCenter, double yCenter)
        {
            XCenter = xCenter;
            YCenter = yCenter;
            InvalidateVisual();
            Default();
        }
        public void Default()
        {
            StrokeThickness = 2;
            Stroke = Brushes.Red;
            Fill = Brushes.Red;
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
                // The dot is two half-circle arcs between opposite corners (XCenter-1, YCenter-1)
                // and (XCenter+1, YCenter+1). These corners are 2√2 apart, more than a radius of 1
                // can span. WPF therefore enlarges the radius to about 1.41, giving a circle
                // centred on (XCenter, YCenter) before the 2-unit stroke widens it.
                Point topLeft = new Point(XCenter - radius, YCenter - radius);
                context.BeginFigure(topLeft, true, true);
                context.ArcTo(new Point(XCenter + radius, YCenter + radius), new Size(radius, radius), 0d, false, SweepDirection.Counterclockwise, true, true);
                context.ArcTo(topLeft, new Size(radius, radius), 0d, false, SweepDirection.Counterclockwise, true, true);
                
            }
            return geometry;
        }
    }
}
