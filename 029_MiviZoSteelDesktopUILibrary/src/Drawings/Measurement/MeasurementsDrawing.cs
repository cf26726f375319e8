/*
 * Draws a dimension line between two coordinates, with a tick mark at each end; their y and z
 * values serve as canvas x and y. The constructor stores the endpoints and applies a black
 * 1.2-unit stroke, and each read of DefiningGeometry rebuilds the line and ticks. Every tick is a
 * 45-degree slash plus a straight bar crossing the endpoint. The bar's direction depends on
 * whether the line is vertical.
 */
using MiviZo.Steel.Library.Models.Geometry;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MiviZo.Steel.DesktopUI.Library.Drawings.Measurement
{
    public class MeasurementsDrawing : System.Windows.Shapes.Shape
    {
        public MeasurementsDrawing(Coordinate start, Coordinate end)
        {
            Start = start;
            End = end;
            Default();
        }
        public Coordinate Start { get; private set; }
        public Coordinate End { get; private set; }
        public void Default()
        {
            StrokeThickness = 1.2;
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
                context.BeginFigure(new Point(Start.y, Start.z), true, true);

                context.LineTo(new Point(End.y, End.z), false, false);

                // This is half the tick size: every slash and bar spans 2 * length = 8 units
                // centred on its endpoint.
                int length = 4;

                // Equal y means a vertical dimension line, so the bars run horizontally across it.
                // Example: Start (y 0, z 0) and End (y 0, z 100) get bars from (-4,0) to (4,0) and
                // from (-4,100) to (4,100). The comparison is exact, so nearly equal values take
                // the other branch.
                if (Start.y == End.y)
                {
                    context.BeginFigure(new Point(Start.y - length, Start.z - length), true, true);
                    context.LineTo(new Point(Start.y + length, Start.z + length), false, false);
                    context.BeginFigure(new Point(Start.y - length, Start.z), true, true);
                    context.LineTo(new Point(Start.y + length, Start.z), false, false);
                    context.BeginFigure(new Point(End.y - length, End.z - length), true, true);
                    context.LineTo(new Point(End.y + length, End.z + length), false, false);
                    context.BeginFigure(new Point(End.y - length, End.z), true, true);
                    context.LineTo(new Point(End.y + length, End.z), false, false);
                }
                else
                {
                    // Every other line, whether horizontal or sloped, gets vertical bars at each
                    // end.
                    context.BeginFigure(new Point(Start.y - length, Start.z - length), true, true);
                    context.LineTo(new Point(Start.y + length, Start.z + length), false, false);
                    context.BeginFigure(new Point(Start.y, Start.z - length), true, true);
                    context.LineTo(new Point(Start.y, Start.z + length), false, false);
                    context.BeginFigure(new Point(End.y - length, End.z - length), true, true);
                    context.LineTo(new Point(End.y + length, End.z + length), false, false);
                    context.BeginFigure(new Point(End.y, End.z - length), true, true);
                    context.LineTo(new Point(End.y, End.z + length), false, false);
                }
            }
            return geometry;
        }
    }
}
