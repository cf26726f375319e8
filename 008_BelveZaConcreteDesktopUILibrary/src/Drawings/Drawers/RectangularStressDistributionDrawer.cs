/*
 * Draws the stress-block diagram for a section on its own WPF Canvas: the axis and rectangular
 * block of width etaFcd and depth λx, hatching, the dashed neutral-axis line, scaled stress bars,
 * force arrows with labels, and the ηf_cd, λx, Z and σ notations. Model coordinates map to the
 * canvas through separate x and y scales that fit the figure into 70% of each canvas dimension,
 * centred. Canvas size is read once in the constructor, so the canvas must already be laid out.
 * Rotation is applied to shapes through Rotate, and to text anchors by turning points with
 * RotatedXYCoordinate. Rotate only affects Shape children present when it is called.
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

internal class RectangularStressDistributionDrawer
{
	private readonly double _etaFcd;
	private readonly double _deptOfNeutralAxis;
	private readonly double _deptOfLambdaNeutralAxis;
	/// <summary>
	/// Used only in GetYScale, where a negative value extends the fitted height.
	/// </summary>
	private readonly double _minDepth;
	private readonly double _maxDepth;

	private readonly double _figureHeight;
	private readonly double _figureWidth;
	private readonly double _canvasHeight;
	private readonly double _canvasWidth;
	private Canvas _canvas;
	/// <summary>
	/// Fraction of each canvas dimension left free; the figure scales into the other 70%.
	/// </summary>
	private readonly double _margin = 0.3;

	internal RectangularStressDistributionDrawer(Canvas canvas, double figureHeight, double etaFcd, double deptOfNeutralAxis, double lambda, double maxDepth, double minDepth)
	{
		_canvas = canvas;
		_canvasHeight = _canvas.ActualHeight;
		_canvasWidth = _canvas.ActualWidth;
		_figureHeight = figureHeight;
		_maxDepth = maxDepth;
		_minDepth = minDepth;
		_etaFcd = etaFcd;
		_deptOfNeutralAxis = deptOfNeutralAxis;
		// For example, depth 200 with lambda 0.8 gives a block depth of 160.
		_deptOfLambdaNeutralAxis = deptOfNeutralAxis * lambda;
		// Must come after _etaFcd is set, since GetFigureWidth reads it.
		_figureWidth = GetFigureWidth();
	}

	/// <summary>
	/// The axis limits come from these parameters, not from the fields set in the constructor. The
	/// path runs up the axis from maxDepth to the top, around the block of width etaFcd down to λx,
	/// back to the axis, on down to y = 0, and then to minDepth. Nothing is drawn when λx is zero.
	/// </summary>
	internal void DrawStressAxis(double maxDepth, double minDepth)
	{
		if (_deptOfLambdaNeutralAxis == 0)
			return;

		double centerWidth = GetCenterWidth();
		EmptyShape stressAxisShape = EmptyShapeBuilder.NewBuilder()
			.SetStartPoint(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - maxDepth))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - _deptOfLambdaNeutralAxis))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth + _etaFcd, _figureHeight))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth + _etaFcd, _figureHeight - _deptOfLambdaNeutralAxis))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - _deptOfLambdaNeutralAxis))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, 0))
			.AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - minDepth)).Build();
		_canvas.Children.Add(stressAxisShape);
		DrawStressLines();
	}

	internal void DrawDottedLine()
	{
		// Skipped for a zero or non-finite depth. The line reaches 30% of the figure width past
		// each side.
		if (_deptOfNeutralAxis == 0 || !double.IsFinite(_deptOfNeutralAxis) || _deptOfNeutralAxis == 0)
			return;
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

	/// <summary>
	/// Values are divided by the largest absolute value, so the longest bar is 1.35 etaFcd long. An
	/// empty sequence makes Max throw, and all-zero values give 0/0 NaN, which DrawStress skips.
	/// </summary>
	internal void DrawStress(IEnumerable<(double depth, double value)> values)
	{
		double maxForce = values.Max(item => Math.Abs(item.value));
		foreach ((double depth, double value) in values)
		{
			DrawStress(depth, value / maxForce);
		}
	}

	/// <summary>
	/// Arrow lengths are relative to the larger force magnitude, and zero forces are skipped; when
	/// both are zero nothing is drawn, so maxForce 0 is never divided by.
	/// </summary>
	internal void DrawForceArrows(double Ft, double Fc, double dybdeFt, double dybdeFc, double rotation)
	{
		double maxForce = Math.Max(Math.Abs(Ft), Math.Abs(Fc));

		if (Ft != 0)
			DrawFArrows(dybdeFt, Ft, "F_{t}", rotation, maxForce);
		if (Fc != 0)
			DrawFArrows(dybdeFc, Fc, "F_{c}", rotation, maxForce);
	}

	/// <summary>
	/// Nothing is written when λx is zero; otherwise it adds the ηf_cd label, the λx dimension, σ
	/// and the Z dimension.
	/// </summary>
	internal void WriteNotation(double dybdeFt, double dybdeFc, double rotation, bool reduceEtaFcdBy10Percent)
	{
		if (_deptOfLambdaNeutralAxis == 0)
			return;
		AddNotation(rotation, reduceEtaFcdBy10Percent);
		AddDeptOfLambdaNeutralAxisMeasurement(rotation);
		AddSectionalForcesDescription();
		AddZMeasurementLine(dybdeFt, dybdeFc, rotation);
	}

	/// <summary>
	/// Rotates about the canvas point of the figure centre, the same pivot RotatedXYCoordinate
	/// uses.
	/// </summary>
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
		// The longest arrow is 46 px; for example, Ft -50 against Fc 100 gives a 23 px Ft arrow.
		double arrowSize = 46 * Math.Abs(value) / maxForce;

		double widthFromFigureCenter = GetFigureWidth() * 0.15;
		Shape arrow;
		// For a zero or negative value, the anchor moves right by arrowSize and a left-pointing
		// arrow is built; otherwise the anchor is the base point and the arrow points right.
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

		// Text is placed at a point rather than transformed, so its anchor, 10 px past the arrow
		// span, is rotated by hand.
		Point notationPoint = RotatedXYCoordinate(
			XCoordinateToCanvasCoordinate(GetCenterWidth() + widthFromFigureCenter) + arrowSize + 10,
			YCoordinateToCanvasCoordinate(_figureHeight - depth), rotation);
		new MeasurementsTextModel(_canvas, notationPoint.X, notationPoint.Y, HorizontalAlignment.Center, VerticalAlignment.Center, noteText, 15);
	}

	private void AddNotation(double rotation, bool reduceEtaFcdBy10Percent)
	{
		double yGround = _figureHeight;
		double yOffset = -10;
		// The label sits 5 px left of the block's outer edge and 10 px above the top, with the
		// anchor turned by hand.
		Point notationPoint = RotatedXYCoordinate(XCoordinateToCanvasCoordinate(GetCenterWidth() + _etaFcd) - 5,
			YCoordinateToCanvasCoordinate(yGround) + yOffset, rotation);
		string text = "ηf_{cd}";
		if (reduceEtaFcdBy10Percent)
			text = "0.9" + text;
		new MeasurementsTextModel(_canvas, notationPoint.X, notationPoint.Y, HorizontalAlignment.Center, VerticalAlignment.Center, text, 10);
	}

	private void AddSectionalForcesDescription()
	{
		double height = 16;
		// Font height is 16 unless 40% of the margin band is smaller. For example, a 100 px canvas
		// gives 12 < 16, so the height becomes 30% of the band, 9.
		if (_margin * _canvasHeight * 0.4 < height)
			height = _margin * _canvasHeight * 0.3;
		SectionalForcesDescription notationPoint = new(_canvasWidth / 2, height / 1.5, height);
		notationPoint.DrawText(_canvas, "𝜎");
		_canvas.Children.Add(notationPoint);
	}

	private void AddDeptOfLambdaNeutralAxisMeasurement(double rotation)
	{
		double height = _figureHeight - _deptOfLambdaNeutralAxis;
		double yGround = _figureHeight;
		// Min and Max order the ends; the dimension sits 24 px left of the axis, from the top down
		// to λx.
		Point startPoint = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Min(yGround, height));
		Point endPoint = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Max(yGround, height));
		startPoint.X -= 24;
		endPoint.X -= 24;
		MeasurementsShapeBuilder.NewBuilder()
			.SetStartPoint(RotatedXYCoordinate(startPoint, rotation))
			.SetEndPoint(RotatedXYCoordinate(endPoint, rotation))
			.SetFontSize(12)
			.SetText("λx").Build().AddThisShapeToCanvas(_canvas);
	}

	private void AddZMeasurementLine(double dybdeFt, double dybdeFc, double rotation)
	{
		double xOffset = 80;
		double height1 = _figureHeight - dybdeFt;
		double height2 = _figureHeight - dybdeFc;
		// Dimension between the Ft and Fc depths, 80 px right of the axis.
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

	private void DrawStressLines()
	{
		double yGroundCanvas = YCoordinateToCanvasCoordinate(_figureHeight);
		double yCoordinateStressCurve = YCoordinateToCanvasCoordinate(_figureHeight - _deptOfLambdaNeutralAxis);
		double full = yCoordinateStressCurve - yGroundCanvas;
		double lineSpacing = 7;
		int numberOfLines = (int)Math.Abs(Math.Ceiling(full / lineSpacing));
		double lineSpacingMath = full / numberOfLines;
		for (int i = 0; i < numberOfLines; i++)
		{
			double lineHeight = yCoordinateStressCurve - i * lineSpacingMath;

			Line line = new()
			{
				X1 = XCoordinateToCanvasCoordinate(GetCenterWidth()),
				X2 = XCoordinateToCanvasCoordinate(GetCenterWidth() + _etaFcd),
				Y1 = lineHeight,
				Y2 = lineHeight,
				StrokeThickness = 0.5,
				Stroke = Brushes.Black
			};
			_canvas.Children.Add(line);
		}
	}

	private void DrawStress(double depth, double forceAsPercentage)
	{
		// Skips a zero or non-finite depth, a zero λx, and a NaN ratio; a negative ratio draws the
		// bar to the left of the axis.
		if (depth == 0 || !double.IsFinite(depth) || _deptOfLambdaNeutralAxis == 0 || double.IsNaN(depth) || double.IsNaN(forceAsPercentage))
			return;
		Line line = new()
		{
			X1 = XCoordinateToCanvasCoordinate(GetCenterWidth()),
			X2 = XCoordinateToCanvasCoordinate(GetCenterWidth() + _etaFcd * forceAsPercentage * 1.35),
			Y1 = YCoordinateToCanvasCoordinate(_figureHeight - depth),
			Y2 = YCoordinateToCanvasCoordinate(_figureHeight - depth),
			StrokeThickness = 2,
			Stroke = Brushes.Black
		};
		_canvas.Children.Add(line);
	}

	private double GetFigureWidth()
	{
		// The figure is twice etaFcd wide, and the axis sits at |etaFcd|. For example, etaFcd 20
		// gives width 40 with the axis in the middle.
		return _etaFcd * 2;
	}

	private double GetCenterWidth()
	{
		return Math.Abs(_etaFcd);
	}

	protected Point XYCoordinateToCanvasPoint(double x, double y)
	{
		return new Point(XCoordinateToCanvasCoordinate(x), YCoordinateToCanvasCoordinate(y));
	}

	protected double XCoordinateToCanvasCoordinate(double x)
	{
		double scale = GetScaleForWidthOnly();
		// Shifts so that the figure's mid-width lands on the canvas's horizontal centre.
		double canvasX = ((x - _figureWidth / 2) * scale) + _canvasWidth / 2;
		return canvasX;
	}

	protected double YCoordinateToCanvasCoordinate(double y)
	{
		double scale = GetYScale();
		double yOffSet = 0;
		// y is flipped, so a larger model y gives a smaller canvas y, and the figure's mid-height
		// lands on the canvas centre.
		double canvasY = ((_figureHeight / 2) - y) * scale + _canvasHeight / 2 + yOffSet;
		return canvasY;
	}

	private double GetYScale()
	{
		double height = _canvasHeight;
		// For example, canvas 400, figure 500 and minDepth -100 give 280 / 600 ≈ 0.467. Only NaN
		// (0/0) is caught; a nonzero value over zero gives Infinity.
		double scale = (height - height * _margin) / (_figureHeight - Math.Min(0, _minDepth));
		if (double.IsNaN(scale))
			throw new Exception("Unknown y scale");
		return scale;
	}

	private double GetScaleForWidthOnly()
	{
		double width = _canvasWidth;
		// 70% of the width over 2.5 figure widths; for example, width 500 and etaFcd 20 give 350 /
		// 100 = 3.5 px per unit. etaFcd 0 gives Infinity or NaN, and only NaN throws.
		double scale = (width - width * _margin) / (_figureWidth * 2.5);
		if (double.IsNaN(scale))
			throw new Exception("Unknown x scale");
		return scale;
	}

	protected Point RotatedXYCoordinate(Point point, double rotation)
	{
		return RotatedXYCoordinate(point.X, point.Y, rotation);
	}

	/// <summary>
	/// Takes canvas coordinates and turns them by rotation degrees about the figure centre; on the
	/// y-down canvas, a positive angle turns clockwise, as RotateTransform does. For example, at
	/// 90°, a point 10 px right of centre ends 10 px below it.
	/// </summary>
	protected Point RotatedXYCoordinate(double x, double y, double rotation)
	{
		double theta = (rotation * Math.PI) / 180;
		double xc = XCoordinateToCanvasCoordinate(_figureWidth / 2);
		double yc = YCoordinateToCanvasCoordinate(_figureHeight / 2);

		double xr = x - xc;
		double yr = y - yc;

		double x1 = xr * Math.Cos(theta) + -yr * Math.Sin(theta) + xc;
		double y1 = xr * Math.Sin(theta) + yr * Math.Cos(theta) + yc;

		return new Point(x1, y1);
	}
}
