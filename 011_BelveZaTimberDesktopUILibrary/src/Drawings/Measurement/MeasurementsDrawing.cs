/*
 * A WPF shape that draws a dimension mark between two coordinates. The constructor stores the end
 * points and applies the default black styling. Each time WPF asks for DefiningGeometry, the
 * geometry is rebuilt from Start and End: the dimension line comes first, then two end marks at
 * each point. Whether the line is vertical decides which kind of end mark is drawn.
 */
using BelveZa.Timber.Library.Models; // til vores brugerdefinerede Coordinate

using System.Windows; // til Point
using System.Windows.Media; // til Shape, Geometry, Brushes, Pen
using System.Windows.Shapes; // her ligger base-klassen Shape

namespace BelveZa.Timber.DesktopUI.Library.Drawings.Measurement
{
    public class MeasurementsDrawing : Shape
    {
        public MeasurementsDrawing(Coordinate start, Coordinate end)
        {
            Start = start;
            End = end;
            Default();
        }
        /// <summary>
        /// Start and End can only be set by the constructor, so a mark's position is fixed once it
        /// is created.
        /// </summary>
        public Coordinate Start { get; private set; }
        public Coordinate End { get; private set; }
        /// <summary>
        /// This is public, so callers can restore the 1.2-thick black stroke and fill after
        /// changing them.
        /// </summary>
        public void Default()
        {
            StrokeThickness = 1.2;
            Stroke = Brushes.Black;
            Fill = Brushes.Black;
        }
        // Shape kræver overriden property DefiningGeometry
        protected override System.Windows.Media.Geometry DefiningGeometry => GenerateGeometry();
        private Geometry GenerateGeometry()
        {
            // Opret en StreamGeometry til den faktiske linje:
            StreamGeometry geometry = new StreamGeometry();

            // Disposing the context closes it, which commits the figures to the geometry before it
            // is returned.
            using (StreamGeometryContext context = geometry.Open())
            {
                // Definer en linje fra Start til End
                var wpfStart = new Point(Start.x, Start.y);
                var wpfEnd = new Point(End.x, End.y);

                // The first figure runs from Start to End and is the dimension line itself. Each
                // figure in this method has exactly two points.
                context.BeginFigure(wpfStart, isFilled: true, isClosed: true);
                context.LineTo(wpfEnd, isStroked: false, isSmoothJoin: false);

                // "Pile"-længde i pixel (skalér efter behov)
                int arrowSize = 4;

                //Pile i oprette retning
                if (Start.x == End.x)
                {
                    // Equal x values mean a vertical line. Each end gets a diagonal tick and an
                    // 8-unit horizontal bar. For example, Start (10,20) gives a tick from (6,16)
                    // to (14,24) and a bar from (6,20) to (14,20).
                    context.BeginFigure(new Point(Start.x - arrowSize, Start.y - arrowSize), isFilled: true, isClosed: true);
                    context.LineTo(new Point(Start.x + arrowSize, Start.y + arrowSize), isStroked: false, isSmoothJoin: false);

                    context.BeginFigure(new Point(Start.x - arrowSize, Start.y), isFilled: true, isClosed: true);
                    context.LineTo(new Point(Start.x + arrowSize, Start.y), isStroked: false, isSmoothJoin: false);

                    context.BeginFigure(new Point(End.x - arrowSize, End.y - arrowSize), isFilled: true, isClosed: true);
                    context.LineTo(new Point(End.x + arrowSize, End.y + arrowSize), isStroked: false, isSmoothJoin: false);

                    context.BeginFigure(new Point(End.x - arrowSize, End.y), isFilled: true, isClosed: true);
                    context.LineTo(new Point(End.x + arrowSize, End.y), isStroked: false, isSmoothJoin: false);
                }
                // pile i vandret retning
                else
                {
                    // Every other line, sloped ones included, is treated as horizontal. Each end
                    // gets the same diagonal tick plus an 8-unit vertical bar centred on the
                    // point.
                    context.BeginFigure(new Point(Start.x - arrowSize, Start.y - arrowSize), isFilled: true, isClosed: true);
                    context.LineTo(new Point(Start.x + arrowSize, Start.y + arrowSize), isStroked: false, isSmoothJoin: false);

                    context.BeginFigure(new Point(Start.x, Start.y - arrowSize), isFilled: true, isClosed: true);
                    context.LineTo(new Point(Start.x, Start.y + arrowSize), isStroked: false, isSmoothJoin: false);

                    context.BeginFigure(new Point(End.x - arrowSize, End.y - arrowSize), isFilled: true, isClosed: true);
                    context.LineTo(new Point(End.x + arrowSize, End.y + arrowSize), isStroked: false, isSmoothJoin: false);

                    context.BeginFigure(new Point(End.x, End.y - arrowSize), isFilled: true, isClosed: true);
                    context.LineTo(new Point(End.x, End.y + arrowSize), isStroked: false, isSmoothJoin: false);
                }
            }

            return geometry;
        }
    }
}
