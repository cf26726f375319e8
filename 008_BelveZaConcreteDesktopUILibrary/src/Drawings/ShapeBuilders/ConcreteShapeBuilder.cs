/*
 * Builds one closed, filled outline as a StreamGeometry through a staged fluent chain.
 * SetStartPoint opens the geometry and begins the figure, the line and arc calls extend it, and
 * Build closes the context and wraps the geometry in a ConcreteShape. Build and the segment calls
 * rely on the context that SetStartPoint creates.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
internal class ConcreteShapeBuilder : IConcreteShapeBuilderStep1, IConcreteShapeBuilderStep2
{
	protected StreamGeometry _geometryStream = new StreamGeometry();
	protected StreamGeometryContext _streamContentext;

	internal static IConcreteShapeBuilderStep1 NewBuilder()
		=> new ConcreteShapeBuilder();

	private ConcreteShapeBuilder()
	{

	}


	public IConcreteShapeBuilderStep2 SetStartPoint(Point point)
	{
		_streamContentext = _geometryStream.Open();
		// The figure is filled and closed, so the last point is joined back to this start point
		// automatically.
		_streamContentext.BeginFigure(point, true, true);
		return this;
	}

	public IConcreteShapeBuilderStep2 AddStraitLineTo(Point point)
	{
		_streamContentext.LineTo(point, true, true);
		return this;
	}

	public IConcreteShapeBuilderStep2 AddArcTo(Point point, double radius)
	{
		// The radius is the same on both axes, so the arc is circular. As an example, a radius of
		// 5 from (0,0) to (5,5), taking the small clockwise arc, draws a quarter circle.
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

	public ConcreteShape Build()
	{
		// Closing the context commits the recorded figure into the geometry before it is wrapped.
		_streamContentext.Close();
		return new ConcreteShape(_geometryStream);
	}
}
