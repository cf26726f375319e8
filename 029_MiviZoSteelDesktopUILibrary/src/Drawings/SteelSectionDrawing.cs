/*
 * Turns the outline of a section model into one closed, filled WPF shape. Shape here is the model
 * type from MiviZo.Steel.Library.Models.Geometry, not the WPF base class, and Line is its edge
 * type. Each read of DefiningGeometry walks Shape.Lines in order, using y and z as canvas x and y.
 * It starts a figure at the first edge's start and appends a straight segment or an arc for every
 * edge. Default(settings) fills the shape with the settings' section brush instead of gray.
 */
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.Library.Models.Geometry;
using System.Windows;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Drawings
{
    public class SteelSectionDrawing : System.Windows.Shapes.Shape
    {
        public SteelSectionDrawing(Shape shape)
        {
            Shape = shape;
            Default();
        }
        public Shape Shape { get; }
        public void Default()
        {
            StrokeThickness = 0.5;
            Stroke = Brushes.Black;
            Fill = Brushes.Gray;
        }
        public void Default(SteelDrawSectionSettings drawSectionSettings)
        {
            StrokeThickness = 0.5;
            Stroke = Brushes.Black;
            Fill = drawSectionSettings.SteelSectionBrush;
        }
        /// <summary>
        /// DefiningGeometry is protected, so this method exposes the bounds of a freshly built
        /// geometry.
        /// </summary>
        public Rect GetDefiningGeometryBounds()
        {
            return DefiningGeometry.Bounds;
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
                // First() throws when Lines is empty. After this point only each edge's end point
                // is used, so the outline is continuous only if each edge starts where the
                // previous one ended.
                context.BeginFigure(new Point(Shape.Lines.First().Start.y, Shape.Lines.First().Start.z), true, true);

                foreach (Line line in Shape.Lines)
                {
                    if (line is StraightLine)
                        context.LineTo(new Point(line.End.y, line.End.z), true, true);

                    else
                    {
                        // Edges that are neither StraightLine, PositiveArc nor NegativeArc add no
                        // segment.
                        var sweepDirection = GetSweepDirection(line);

                        if (line is PositiveArc positiveArc)
                        {
                            // A negative radius is clamped to 0. Because isLargeArc is false, the
                            // shorter of the two possible arcs between the endpoints is drawn.
                            var arcSize = new Size(Math.Max(positiveArc.Radius, 0), Math.Max(positiveArc.Radius, 0));
                            context.ArcTo(new Point(line.End.y, line.End.z), arcSize, 0d, false, sweepDirection, true, true);
                        }
                        else if (line is NegativeArc negativeArc)
                        {
                            var arcSize = new Size(Math.Max(negativeArc.Radius, 0), Math.Max(negativeArc.Radius, 0));
                            context.ArcTo(new Point(line.End.y, line.End.z), arcSize, 0d, false, sweepDirection, true, true);
                        }
                    }

                }
            }
            return geometry;
        }
        /// <summary>
        /// A PositiveArc sweeps counterclockwise when it runs toward smaller y (for example, from y
        /// 10 to y 0) and clockwise otherwise. A NegativeArc takes the opposite direction in each
        /// case. Any other edge gets counterclockwise, which GenerateGeometry never uses.
        /// </summary>
        private SweepDirection GetSweepDirection(Line line)
        {

            if (line is PositiveArc)
            {
                if (line.Start.y > line.End.y)
                    return SweepDirection.Counterclockwise;
                else

                    return SweepDirection.Clockwise;
            }
            if (line is NegativeArc)
            {
                if (line.Start.y > line.End.y)
                    return SweepDirection.Clockwise;
                else

                    return SweepDirection.Counterclockwise;
            }

            return SweepDirection.Counterclockwise;
        }
    }
}
