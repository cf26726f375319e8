/*
 * Draws a bar cross-section as a closed, filled circle made of two half-circle arcs, then wraps it
 * in a RebarCrossSectionShape together with a transparency flag. Build closes the context that
 * SetCrossSection opens, so SetCrossSection has to run first.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
internal class RebarCrossSectionShapeBuilder : ILongtitudalReinforcementShapeStep1, ILongtitudalReinforcementShapeStep2
{
	private StreamGeometry _geometryStream = new StreamGeometry();
	private StreamGeometryContext _streamContentext;
	private bool _makeTransparent = false;

	internal static RebarCrossSectionShapeBuilder NewBuilder()
		=> new RebarCrossSectionShapeBuilder();

	public ILongtitudalReinforcementShapeStep2 SetCrossSection(Point centerPoint, double diameter)
	{
		// The two points are the left and right ends of the horizontal diameter. For center
		// (10,10) and diameter 8 they are (6,10) and (14,10), and two clockwise arcs of radius 4
		// between them trace the full circle.
		var rabarRadius = diameter / 2;
		var topPoint = new Point(centerPoint.X - rabarRadius, centerPoint.Y);
		var bottomPoint = new Point(centerPoint.X + rabarRadius, centerPoint.Y);
		SetStartPoint(topPoint);
		AddArcTo(bottomPoint, rabarRadius);
		AddArcTo(topPoint, rabarRadius);
		return this;
	}

	public ILongtitudalReinforcementShapeStep1 SetMakeTransparent(bool makeTransparent)
	{
		_makeTransparent = makeTransparent;
		return this;
	}

	public Shape Build()
	{
		// Closing the context commits the circle into the geometry before it is wrapped.
		_streamContentext.Close();
		return new RebarCrossSectionShape(_geometryStream, _makeTransparent);
	}

	private void SetStartPoint(Point point)
	{
		_streamContentext = _geometryStream.Open();
		_streamContentext.BeginFigure(point, true, true);
	}
	private void AddArcTo(Point point, double radius)
	{
		_streamContentext.ArcTo(
				point,
				new Size(radius, radius),
				90,
				false,
				SweepDirection.Clockwise,
				true,
				true);
	}
}
