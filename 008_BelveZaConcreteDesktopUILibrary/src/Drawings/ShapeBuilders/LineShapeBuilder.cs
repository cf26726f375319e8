/*
 * Builds an open path of straight lines and circular arcs from a start point and returns it as an
 * EmptyShape. SetStartPoint must come first because it opens the geometry, and Build closes it.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
internal class LineShapeBuilder : ILineShapeBuilderStep1, ILineShapeBuilderStep2
{
	protected StreamGeometry _geometryStream = new StreamGeometry();
	protected StreamGeometryContext _streamContentext;

	internal static ILineShapeBuilderStep1 NewBuilder()
		=> new LineShapeBuilder();

	private LineShapeBuilder()
	{

	}

	public ILineShapeBuilderStep2 SetStartPoint(Point point)
	{
		_streamContentext = _geometryStream.Open();
		// Unlike the concrete outline, this figure is neither filled nor closed, so the last point
		// is not joined back to the first.
		_streamContentext.BeginFigure(point, false, false);
		return this;
	}

	public ILineShapeBuilderStep2 AddStraitLineTo(Point point)
	{
		_streamContentext.LineTo(point, true, true);
		return this;
	}

	public ILineShapeBuilderStep2 AddArcTo(Point point, double radius)
	{
		_streamContentext.ArcTo(
				point,
				new Size(radius, radius),
				90,
				false,
				SweepDirection.Clockwise,
				true,
				true);
		return this;
	}

	public EmptyShape Build()
	{
		_streamContentext.Close();
		return new EmptyShape(_geometryStream);
	}

}
