/*
 * Builds a closed, filled WPF StreamGeometry through a staged fluent chain: NewBuilder exposes
 * only SetStartPoint, which opens the stream and begins the figure, then step-2 calls append line
 * or arc segments, and Build closes the context and wraps the geometry in an EmptyShape.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal class EmptyShapeBuilder : IEmptyShapeBuilderStep1, IEmptyShapeBuilderStep2
    {
        protected StreamGeometry _geometryStream = new StreamGeometry();
        protected StreamGeometryContext _streamContentext;

        internal static IEmptyShapeBuilderStep1 NewBuilder()
        {
            return new EmptyShapeBuilder();
        }

        private EmptyShapeBuilder() { }

        public IEmptyShapeBuilderStep2 SetStartPoint(Point point)
        {
            _streamContentext = _geometryStream.Open();
            _streamContentext.BeginFigure(point, true, true);

            return this;
        }

        public IEmptyShapeBuilderStep2 AddStraitLineTo(Point point)
        {
            _streamContentext.LineTo(point, true, true);
            return this;
        }

        public IEmptyShapeBuilderStep2 AddArcTo(Point point, double radius)
        {
            // Both radii equal the given radius, so each segment is a circular, small, clockwise
            // arc ending at the point.
            _streamContentext.ArcTo(point, new Size(radius, radius), 90, false, SweepDirection.Clockwise, true, true);

            return this;
        }

        public EmptyShape Build()
        {
            _streamContentext.Close();
            return new EmptyShape(_geometryStream);
        }
    }
}
