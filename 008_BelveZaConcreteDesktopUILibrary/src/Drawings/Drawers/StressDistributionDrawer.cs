/*
 * Builds the WPF shapes of a stress diagram on a canvas: a vertical stress axis, a filled concrete
 * curve, bar stress lines, force arrows, the neutral-axis line and labels for x, σ and Z. Every
 * method maps figure coordinates through XCoordinateToCanvasCoordinate and
 * YCoordinateToCanvasCoordinate, using the canvas size read once in the constructor, and turns
 * each depth into a height as _figureHeight minus depth. Rotate turns only the Shape children
 * already on the canvas, so it belongs after the drawing calls; labels are moved with
 * RotatedXYCoordinate by the same angle instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using Line = System.Windows.Shapes.Line;
using Shape = System.Windows.Shapes.Shape;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

/// <summary>
/// Draws the stress diagram beside a section for a stress-strain relation other than the
/// rectangular block: the concrete curve over the compression zone and the bar stresses. Stresses
/// are drawn relative to their largest value, so the horizontal axis runs from 0 to 2 with the
/// stress axis at 1, and y runs upward from 0 to _figureHeight.
/// </summary>
internal class StressDistributionDrawer
{
	/// <summary>
	/// Depth of the neutral axis from the top; 0 is taken as no stress state, and most drawing
	/// methods then return without drawing.
	/// </summary>
	private readonly double _deptOfNeutralAxis;
	private readonly double _minDepth;

	private readonly double _figureHeight;
	private readonly double _figureWidth = 2;
	private readonly double _canvasHeight;
	private readonly double _canvasWidth;
	private Canvas _canvas;
	/// <summary>
	/// Fraction of each canvas dimension left free: the x and y scales use 70 % of the canvas.
	/// </summary>
	private readonly double _margin = 0.3;

	internal StressDistributionDrawer(Canvas canvas, double figureHeight, double deptOfNeutralAxis, double maxDepth, double minDepth)
	{
		_canvas = canvas;
		// ActualHeight and ActualWidth are 0 until WPF has laid out the canvas, so it must be
		// measured before construction; a later resize is not picked up.
		_canvasHeight = _canvas.ActualHeight;
		_canvasWidth = _canvas.ActualWidth;
		_figureHeight = figureHeight;
		_deptOfNeutralAxis = deptOfNeutralAxis;
		_minDepth = minDepth;
	}

	internal void DrawStressAxis(double maxDepth, double minDepth)
	{
		if (_deptOfNeutralAxis == 0)
			return;
		double centerWidth = GetCenterWidth();
		// The axis is one path at x = 1 from the maximum depth up to the top, down to y = 0 and on
		// to the minimum depth, so it spans the section and any depth beyond either edge.
		EmptyShape stressAxisShape = EmptyShapeBuilder.NewBuilder()
			.SetStartPoint(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - maxDepth))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, 0))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - minDepth)).Build();
		_canvas.Children.Add(stressAxisShape);
	}

	/// <summary>
	/// The concrete curve, as (depth from the top, stress) pairs sorted by depth, closed back to
	/// the axis at the deepest point.
	/// </summary>
	internal void DrawStressDistribution(IEnumerable<(double depth, double value)> distribution)
	{
		// Non-finite pairs are dropped before scaling, and the closing line below uses the last
		// finite pair.
		var points = distribution.Where(item => double.IsFinite(item.depth) && double.IsFinite(item.value)).ToList();
		if (_deptOfNeutralAxis == 0 || points.Count == 0)
			return;
		double maxStress = points.Max(item => Math.Abs(item.value));
		// An all-zero curve returns here, which also keeps the division below from being 0/0.
		if (maxStress == 0)
			return;

		double centerWidth = GetCenterWidth();
		var builder = EmptyShapeBuilder.NewBuilder().SetStartPoint(XYCoordinateToCanvasPoint(centerWidth, _figureHeight));
		foreach ((double depth, double value) in points)
			builder.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth + Math.Abs(value) / maxStress, _figureHeight - depth));
		// Ending back on the axis at the last point's depth closes the polygon that the light-grey
		// fill covers.
		EmptyShape curve = builder.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - points.Last().depth)).Build();
		curve.Fill = Brushes.LightGray;
		_canvas.Children.Add(curve);
	}

	internal void DrawDottedLine()
	{
		if (_deptOfNeutralAxis == 0 || !double.IsFinite(_deptOfNeutralAxis))
			return;
		// The line runs from x = -0.6 to 2.6, past both ends of the 0 to 2 figure, at the
		// neutral-axis height.
		double height = _figureHeight - _deptOfNeutralAxis;
		Line dottedLine = new()
		{
			X1 = XCoordinateToCanvasCoordinate(_figureWidth * -0.3),
			X2 = XCoordinateToCanvasCoordinate(_figureWidth * 1.3),
			Y1 = YCoordinateToCanvasCoordinate(height),
			Y2 = YCoordinateToCanvasCoordinate(height),
			StrokeThickness = 1.4,
			Stroke = Brushes.Black,
			StrokeDashArray = new DoubleCollection(new[] { 3, 5.0 })
		};
		_canvas.Children.Add(dottedLine);
	}

	internal void DrawStress(IEnumerable<(double depth, double value)> values)
	{
		if (!values.Any())
			return;
		// All values are scaled by the largest magnitude; if that is 0, each ratio is 0/0 = NaN
		// and the private overload skips it, so an all-zero set draws nothing.
		double maxForce = values.Max(item => Math.Abs(item.value));
		foreach ((double depth, double value) in values)
		{
			DrawStress(depth, value / maxForce);
		}
	}

	internal void DrawForceArrows(double Ft, double Fc, double dybdeFt, double dybdeFc, double rotation)
	{
		// Both arrows share one scale, so the larger force gets the full 46-pixel arrow; forces of
		// exactly 0 are skipped, which also avoids dividing by a zero maximum.
		double maxForce = Math.Max(Math.Abs(Ft), Math.Abs(Fc));

		if (Ft != 0)
			DrawFArrows(dybdeFt, Ft, "F_{t}", rotation, maxForce);
		if (Fc != 0)
			DrawFArrows(dybdeFc, Fc, "F_{c}", rotation, maxForce);
	}

	internal void WriteNotation(double dybdeFt, double dybdeFc, double rotation)
	{
		if (_deptOfNeutralAxis == 0)
			return;
		AddDeptOfNeutralAxisMeasurement(rotation);
		AddSectionalForcesDescription();
		AddZMeasurementLine(dybdeFt, dybdeFc, rotation);
	}

	internal void Rotate(double rotation)
	{
		foreach (Shape? shape in _canvas.Children.OfType<Shape>())
		{
			shape.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2),
				YCoordinateToCanvasCoordinate(_figureHeight / 2));
		}
	}

	private void DrawFArrows(double depth, double value, string noteText, double rotation, double maxForce)
	{
		// Arrow length in pixels, e.g. Ft = 200 and Fc = -400 give 23 and 46.
		double arrowSize = 46 * Math.Abs(value) / maxForce;

		double widthFromFigureCenter = _figureWidth * 0.15;
		Shape arrow;
		// Both arrows start from the same canvas x, 0.3 right of the axis; a non-positive value
		// moves its to-point right by the arrow length and points left.
		if (value <= 0)
		{
			arrow = ArrowShapeBuilder.NewBuilder()
				.SetToPoint(new Point(XCoordinateToCanvasCoordinate(GetCenterWidth() + widthFromFigureCenter) + arrowSize, YCoordinateToCanvasCoordinate(_figureHeight - depth)))
				.SetArrowLenghtPoint(arrowSize).BuildLeftPointing();
		}
		else
		{
			arrow = ArrowShapeBuilder.NewBuilder()
				.SetToPoint(new Point(XCoordinateToCanvasCoordinate(GetCenterWidth() + widthFromFigureCenter), YCoordinateToCanvasCoordinate(_figureHeight - depth)))
				.SetArrowLenghtPoint(arrowSize).BuildRightPointing();
		}

		_canvas.Children.Add(arrow);

		// The label sits 10 pixels beyond the arrow's right end and is turned about the figure
		// centre here, since it is placed by point rather than as a rotated Shape.
		Point notationPoint = RotatedXYCoordinate(
			XCoordinateToCanvasCoordinate(GetCenterWidth() + widthFromFigureCenter) + arrowSize + 10,
			YCoordinateToCanvasCoordinate(_figureHeight - depth), rotation);
		new MeasurementsTextModel(_canvas, notationPoint.X, notationPoint.Y, HorizontalAlignment.Center, VerticalAlignment.Center, noteText, 15);
	}

	private void AddSectionalForcesDescription()
	{
		double height = 16;
		// The σ label is 16 pixels high unless 0.4·margin·canvas height is smaller; e.g. a
		// 100-pixel canvas gives 12 < 16, so the height becomes 0.3·0.3·100 = 9.
		if (_margin * _canvasHeight * 0.4 < height)
			height = _margin * _canvasHeight * 0.3;
		SectionalForcesDescription notationPoint = new(_canvasWidth / 2, height / 1.5, height);
		notationPoint.DrawText(_canvas, "𝜎");
		_canvas.Children.Add(notationPoint);
	}

	private void AddDeptOfNeutralAxisMeasurement(double rotation)
	{
		double height = _figureHeight - _deptOfNeutralAxis;
		double yGround = _figureHeight;
		// Min and Max keep the same start and end order whether the neutral axis lies inside the
		// section or, for a negative depth, above its top.
		Point startPoint = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Min(yGround, height));
		Point endPoint = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Max(yGround, height));
		startPoint.X -= 24;
		endPoint.X -= 24;
		MeasurementsShapeBuilder.NewBuilder()
			.SetStartPoint(RotatedXYCoordinate(startPoint, rotation))
			.SetEndPoint(RotatedXYCoordinate(endPoint, rotation))
			.SetFontSize(12)
			.SetText("x").Build().AddThisShapeToCanvas(_canvas);
	}

	private void AddZMeasurementLine(double dybdeFt, double dybdeFc, double rotation)
	{
		double xOffset = 80;
		double height1 = _figureHeight - dybdeFt;
		double height2 = _figureHeight - dybdeFc;
		// The Z dimension spans the lever arm between the two force depths, 80 pixels right of the
		// axis, starting at the higher one whichever force is deeper.
		Point startPoint = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Max(height1, height2));
		Point endPoint = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Min(height1, height2));
		startPoint.X += xOffset;
		endPoint.X += xOffset;
		MeasurementsShapeBuilder.NewBuilder()
			.SetStartPoint(RotatedXYCoordinate(startPoint, rotation))
			.SetEndPoint(RotatedXYCoordinate(endPoint, rotation))
			.SetFontSize(10)
			.SetText("Z").Build().AddThisShapeToCanvas(_canvas);
	}

	private void DrawStress(double depth, double forceAsPercentage)
	{
		if (depth == 0 || !double.IsFinite(depth) || _deptOfNeutralAxis == 0 || double.IsNaN(forceAsPercentage))
			return;
		Line line = new()
		{
			X1 = XCoordinateToCanvasCoordinate(GetCenterWidth()),
			X2 = XCoordinateToCanvasCoordinate(GetCenterWidth() + forceAsPercentage * 1.35),
			Y1 = YCoordinateToCanvasCoordinate(_figureHeight - depth),
			Y2 = YCoordinateToCanvasCoordinate(_figureHeight - depth),
			StrokeThickness = 2,
			Stroke = Brushes.Black
		};
		_canvas.Children.Add(line);
	}

	private double GetCenterWidth()
	{
		return _figureWidth / 2;
	}

	protected Point XYCoordinateToCanvasPoint(double x, double y)
	{
		return new Point(XCoordinateToCanvasCoordinate(x), YCoordinateToCanvasCoordinate(y));
	}

	protected double XCoordinateToCanvasCoordinate(double x)
	{
		// Figure x = 1 lands on the canvas centre; e.g. a 500-pixel canvas gives scale 350 / 5 =
		// 70, so x = 2 maps to 320.
		double scale = (_canvasWidth - _canvasWidth * _margin) / (_figureWidth * 2.5);
		return ((x - _figureWidth / 2) * scale) + _canvasWidth / 2;
	}

	protected double YCoordinateToCanvasCoordinate(double y)
	{
		// A negative minimum depth adds its size to the scaled height, as in the rectangular
		// stress drawing.
		double scale = (_canvasHeight - _canvasHeight * _margin) / (_figureHeight - Math.Min(0, _minDepth));
		// A NaN scale, e.g. from a NaN figure height, throws here instead of placing shapes at
		// NaN.
		if (double.IsNaN(scale))
			throw new Exception("Unknown y scale");
		// y = _figureHeight/2 lands on the canvas centre and larger y goes up; e.g. height 400,
		// figure height 0.5 and minimum depth 0 give scale 560, so y = 0.5 maps to 60 and y = 0 to
		// 340.
		return ((_figureHeight / 2) - y) * scale + _canvasHeight / 2;
	}

	protected Point RotatedXYCoordinate(Point point, double rotation)
	{
		return RotatedXYCoordinate(point.X, point.Y, rotation);
	}

	protected Point RotatedXYCoordinate(double x, double y, double rotation)
	{
		double theta = (rotation * Math.PI) / 180;
		double xc = XCoordinateToCanvasCoordinate(_figureWidth / 2);
		double yc = YCoordinateToCanvasCoordinate(_figureHeight / 2);

		double xr = x - xc;
		double yr = y - yc;

		// With canvas y pointing down, a positive angle turns clockwise on screen, as WPF's
		// RotateTransform does, so labels follow the rotated shapes; e.g. 90° moves a point 10
		// pixels right of the centre to 10 pixels below it.
		double x1 = xr * Math.Cos(theta) + -yr * Math.Sin(theta) + xc;
		double y1 = xr * Math.Sin(theta) + yr * Math.Cos(theta) + yc;

		return new Point(x1, y1);
	}
}
