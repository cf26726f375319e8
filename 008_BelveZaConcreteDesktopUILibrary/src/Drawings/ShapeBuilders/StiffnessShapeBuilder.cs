/*
 * Builds an open polyline of straight segments and returns it as an EmptyShape stroked with the
 * chosen brush. The brush is applied only in Build, so SetBrush can be called at any point in the
 * chain before that.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
internal class StiffnessShapeBuilder : IStiffnessShapeBuilderStep1, IStiffnessShapeBuilderStep2
{
	protected StreamGeometry _geometryStream = new StreamGeometry();
	protected StreamGeometryContext _streamContentext;
	/// <summary>
	/// This stroke brush is used when SetBrush is never called.
	/// </summary>
	protected Brush _color = Brushes.Blue;

	private StiffnessShapeBuilder() { }
	internal static IStiffnessShapeBuilderStep1 NewBuilder()
		=> new StiffnessShapeBuilder();

	public IStiffnessShapeBuilderStep2 SetStartPoint(Point point)
	{
		_streamContentext = _geometryStream.Open();
		// The figure is neither filled nor closed, so the polyline's ends are not joined.
		_streamContentext.BeginFigure(point, false, false);
		return this;
	}


	public IStiffnessShapeBuilderStep2 AddStraitLineTo(Point point)
	{
		_streamContentext.LineTo(point, true, true);
		return this;
	}

	public IStiffnessShapeBuilderStep2 SetBrush(Brush brush)
	{
		_color = brush;
		return this;
	}

	public EmptyShape Build()
	{
		_streamContentext.Close();
		var shape = new EmptyShape(_geometryStream);
		shape.Stroke = _color;

		return shape;
	}
}
