/*
 * Builds a stirrup outline as two closed, filled geometries traced side by side: an outer boundary
 * and an inner one lying one bar diameter inside it. Each Set method opens both geometries and
 * adds matching segments to each through the private helpers, so the two paths keep the same
 * number of points. Build closes both contexts and returns the outer shape, then the inner one, in
 * a read-only list. Build can only follow one of the Set methods, because they create the
 * contexts.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
internal class ShearReinforcementShapeBuilder : IShearShapeBuilderStep1, IShearShapeBuilderStep2
{
	protected StreamGeometry _innerGeometryStream = new StreamGeometry();
	protected StreamGeometry _outerGeometryStream = new StreamGeometry();
	protected StreamGeometryContext _innerStreamContentext;
	protected StreamGeometryContext _outerStreamContentext;

	private ShearReinforcementShapeBuilder()
	{

	}
	internal static IShearShapeBuilderStep1 NewBuilder()
		=> new ShearReinforcementShapeBuilder();

	public IEnumerable<Shape> Build()
	{
		// A StreamGeometry holds the recorded figure only once its context is closed, so both
		// contexts are closed before the shapes are made.
		_outerStreamContentext.Close();
		_innerStreamContentext.Close();
		var outerShape = new ShearReinforcementShape(_outerGeometryStream);
		var innerShape = new ShearReinforcementShape(_innerGeometryStream);
		var shapes = new List<Shape>()
		{
				outerShape,
				innerShape
		};
		return shapes.AsReadOnly();
	}

	public IShearShapeBuilderStep2 SetRectangularShearReinforcementShape(double xLeft, double xRight, double yTop, double yBottom, double rebarDiameter, double mandrelDiameter)
	{
		// Inner corners bend at half the mandrel diameter, and yTop is taken to be numerically
		// above yBottom. For example, with xLeft 0, yTop 500, bar 10 and mandrel 40, the outer
		// path starts at (30,500) and the inner path at (30,490).
		var innerRadius = mandrelDiameter / 2;
		SetStartPoint(
				  new Point(xLeft + rebarDiameter + innerRadius, yTop),
					new Point(xLeft + rebarDiameter + innerRadius, yTop - rebarDiameter));
		// The path runs through the top-left corner, left side, bottom-left corner, bottom side,
		// bottom-right corner, right side and top-right corner. The closing segment of the figure
		// then runs along the top back to the start. In the example, this first corner ends at
		// outer (0,470) and inner (10,470).
		AddArcTo(
				new Point(xLeft, yTop - rebarDiameter - innerRadius),
				new Point(xLeft + rebarDiameter, yTop - rebarDiameter - innerRadius),
				innerRadius);
		AddStraitLineTo(
				new Point(xLeft, yBottom + rebarDiameter + innerRadius),
				new Point(xLeft + rebarDiameter, yBottom + rebarDiameter + innerRadius));

		AddArcTo(
				new Point(xLeft + rebarDiameter + innerRadius, yBottom),
				new Point(xLeft + rebarDiameter + innerRadius, yBottom + rebarDiameter),
				innerRadius);
		AddStraitLineTo(
				new Point(xRight - rebarDiameter - innerRadius, yBottom),
				new Point(xRight - rebarDiameter - innerRadius, yBottom + rebarDiameter));

		AddArcTo(
				new Point(xRight, yBottom + rebarDiameter + innerRadius),
				new Point(xRight - rebarDiameter, yBottom + rebarDiameter + innerRadius),

				innerRadius);
		AddStraitLineTo(
				new Point(xRight, yTop - rebarDiameter - innerRadius),
				new Point(xRight - rebarDiameter, yTop - rebarDiameter - innerRadius));

		AddArcTo(
				new Point(xRight - rebarDiameter - innerRadius, yTop),
				new Point(xRight - rebarDiameter - innerRadius, yTop - rebarDiameter),
				innerRadius);


		return this;
	}
		
	public IShearShapeBuilderStep2 SetCircularShearReinforcementShape(double xCenter, double yCenter, double rebarDiameter, double outerDiameter)
	{
		// The outer radius minus the bar thickness. For
		// example, an outer diameter of 200 with rebar 10 gives 90.
		var innerRadius = outerDiameter / 2 - rebarDiameter;
		var outerRadius = outerDiameter / 2;

		// Both paths start at the left end of the horizontal diameter and go round in two
		// half-circle arcs, first to the right end and then back to the left.
		SetStartPoint(
				new Point(xCenter - outerRadius, yCenter),
				new Point(xCenter - innerRadius, yCenter));
		AddArcTo(new Point(xCenter + outerRadius, yCenter), new Point(xCenter + innerRadius, yCenter), innerRadius);
		AddArcTo(new Point(xCenter - outerRadius, yCenter), new Point(xCenter - innerRadius, yCenter), innerRadius);
		return this;
	}

	private void SetStartPoint(Point outerPoint, Point innerPoint)
	{
		_outerStreamContentext = _outerGeometryStream.Open();
		_outerStreamContentext.BeginFigure(outerPoint, true, true);

		_innerStreamContentext = _innerGeometryStream.Open();
		_innerStreamContentext.BeginFigure(innerPoint, true, true);
	}
	private void AddStraitLineTo(Point outerPoint, Point innerPoint)
	{
		_outerStreamContentext.LineTo(outerPoint, true, true);
		_innerStreamContentext.LineTo(innerPoint, true, true);
	}

	private void AddArcTo(Point outerPoint, Point innerPoint, double innerRadius)
	{
		// The outer radius is the inner radius plus the gap between the paired end points. In
		// every call here that gap is the bar diameter, so the outer arc shares the inner arc's
		// center. A corner with a mandrel radius of 20 and a bar of 10 gives radii of 30 and 20,
		// and for the circle 90 plus 10 gives back 100.
		var radiusAdjustment = System.Math.Sqrt(System.Math.Pow(outerPoint.X - innerPoint.X, 2) + System.Math.Pow(outerPoint.Y - innerPoint.Y, 2));
		_outerStreamContentext.ArcTo(
				outerPoint,
				new Size(innerRadius + radiusAdjustment, innerRadius + radiusAdjustment),
				90,
				false,
				SweepDirection.Clockwise,
				true,
				true);
		_innerStreamContentext.ArcTo(
					innerPoint,
					new Size(innerRadius, innerRadius),
					90,
					false,
					SweepDirection.Clockwise,
					true,
					true);
	}
}
