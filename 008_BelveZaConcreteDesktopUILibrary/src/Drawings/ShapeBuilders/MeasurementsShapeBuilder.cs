/*
 * Produces a dimension annotation for a canvas: a line between two points with crossed ticks at
 * each end, and a centred label rotated to follow the line. The setters only record values in
 * fields; all geometry and the TextBlock are made in Build, which returns them together in a
 * MeasurementsShape. The step interfaces require the start point, then the end point, then any
 * options. The label is a separate element placed with Canvas attached properties rather than
 * being part of the geometry.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using BelveZa.Concrete.DesktopUI.Library.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;

internal class MeasurementsShapeBuilder : IMeasurementsShapeBuilderStep1, IMeasurementsShapeBuilderStep2, IMeasurementsShapeBuilderStep3
{
	private StreamGeometry _geometryStream = new StreamGeometry();
	private StreamGeometryContext _streamContentext;

	private Point? _startPoint = null;
	private Point? _endPoint = null;
	private string _measurementText = "";
	private bool _SetTextBelowLine = false;
	private bool _hideMeasurementLine = false;
	private double _fontSize = 16;
	/// <summary>
	/// This is half the length of each end tick, so with 4 every tick is 8 long and centred on its
	/// point.
	/// </summary>
	private double _lineEndSize = 4;

	internal static IMeasurementsShapeBuilderStep1 NewBuilder()
		=> new MeasurementsShapeBuilder();

	private MeasurementsShapeBuilder()
	{ }

	public IMeasurementsShapeBuilderStep2 SetStartPoint(Point startPoint)
	{
		_startPoint = startPoint;
		return this;
	}

	public IMeasurementsShapeBuilderStep3 SetEndPoint(Point endPoint)
	{
		_endPoint = endPoint;
		return this;
	}

	public IMeasurementsShapeBuilderStep3 SetText(string text)
	{
		_measurementText = text;
		return this;
	}

	public IMeasurementsShapeBuilderStep3 SetTextPosition(bool setTextBelowLine)
	{
		_SetTextBelowLine = setTextBelowLine;
		return this;
	}

	public IMeasurementsShapeBuilderStep3 SetFontSize(double fontSize)
	{
		_fontSize = fontSize;
		return this;
	}

	public IMeasurementsShapeBuilderStep3 HideMeasurementLine()
	{
		_hideMeasurementLine = true;
		return this;
	}

	public MeasurementsShape Build()
	{
		// Every drawing step, including the text, needs both points, so Build fails before opening
		// the geometry if either one is missing.
		if (_startPoint == null)
		{
			throw new System.Exception("_startPoint is null");
		}
		if (_endPoint == null)
		{
			throw new System.Exception("_endPoint is null");
		}

		_streamContentext = _geometryStream.Open();
		// With the line hidden, the geometry stays empty and only the label carries content.
		if (!_hideMeasurementLine)
		{
			DrawLine(_startPoint.Value, _endPoint.Value);
			DrawEndLine(_startPoint.Value);
			DrawEndLine(_endPoint.Value);
		}
		var textBlock = DrawText();
		_streamContentext.Close();

		return new MeasurementsShape(_geometryStream, textBlock);
	}


	private void DrawLine(Point fromPoint, Point toPoint)
	{
		_streamContentext.BeginFigure(fromPoint, true, true);
		_streamContentext.LineTo(toPoint, false, false);
	}
	private void DrawEndLine(Point point)
	{
		// Atan of dy/dx stays within ±90°, so a line and its reverse give the same angle. The
		// first tick runs along the normal; for a horizontal line it goes from (x,y+4) to (x,y-4).
		double dx = _endPoint.Value.X - _startPoint.Value.X;
		double dy = _endPoint.Value.Y - _startPoint.Value.Y;
		var angle = System.Math.Atan(dy / dx);

		Point lineStart = new Point(
				point.X - System.Math.Sin(angle) * _lineEndSize,
				point.Y + System.Math.Cos(angle) * _lineEndSize);
		Point lineEnd = new Point(
				point.X + System.Math.Sin(angle) * _lineEndSize,
				point.Y - System.Math.Cos(angle) * _lineEndSize);
		DrawLine(lineStart, lineEnd);

		// This second tick is the first turned by 45°, so each end shows a perpendicular stroke
		// crossed by a slash.
		Point lineStart2 = new Point(
				point.X - System.Math.Sin(angle + (System.Math.PI / 4)) * _lineEndSize,
				point.Y + System.Math.Cos(angle + (System.Math.PI / 4)) * _lineEndSize);
		Point lineEnd2 = new Point(
				point.X + System.Math.Sin(angle + (System.Math.PI / 4)) * _lineEndSize,
				point.Y - System.Math.Cos(angle + (System.Math.PI / 4)) * _lineEndSize);
		DrawLine(lineStart2, lineEnd2);

	}
	private TextBlock DrawText()
	{
		var text = new TextBlock();
		text.Text = _measurementText;
		text.FontSize = _fontSize;
		text.TextAlignment = TextAlignment.Center;
		// The box is as wide as the line is long, so the centred text sits over the middle of the
		// line. Its height is the font size plus 7, which is 23 for the default size of 16.
		text.Width = System.Math.Sqrt(
				System.Math.Pow(_startPoint.Value.X - _endPoint.Value.X, 2) +
				System.Math.Pow(_startPoint.Value.Y - _endPoint.Value.Y, 2));
		text.Height = _fontSize + 7;
		var dx = _endPoint.Value.X - _startPoint.Value.X;
		var dy = _endPoint.Value.Y - _startPoint.Value.Y;
		var angle = System.Math.Atan(dy / dx);

		double X; double Y;
		// The text is anchored at the leftmost point. When the end point is leftmost, the side
		// flag is inverted, so the same two points given right to left put the label on the
		// opposite side.
		if (_startPoint.Value.X <= _endPoint.Value.X)
		{
			X = _startPoint.Value.X;
			Y = _startPoint.Value.Y;
		}
		else
		{
			X = _endPoint.Value.X;
			Y = _endPoint.Value.Y;
			_SetTextBelowLine ^= true;
		}


		if (_SetTextBelowLine)
		{
			Canvas.SetTop(text, Y);
			Canvas.SetLeft(text, X);
		}
		else
		{
			// Above the line, the box's top-left corner is moved one box height along the normal.
			// After the rotation about that corner, the box's bottom-left lands on the anchor. For
			// a horizontal line with a height of 23, the top is Y-23.
			Canvas.SetTop(text, Y - text.Height * System.Math.Cos(angle));
			Canvas.SetLeft(text, X + text.Height * System.Math.Sin(angle));
		}
		var actualWidth = CanvasDrawingHelpers.MeasureString(text).Width;
		if (actualWidth > text.Width)
		{
			// Text wider than the line is shifted back along the line by half the overflow, and
			// the box is widened to fit, so the text stays centred. For example, a horizontal line
			// of 100 with text 140 wide moves the box 20 to the left.
			var dtAll = (text.Width - actualWidth) / 2;
			var dxAll = System.Math.Cos(angle) * dtAll;
			var dyAll = System.Math.Sin(angle) * dtAll;
			Canvas.SetLeft(text, Canvas.GetLeft(text) + dxAll);
			Canvas.SetTop(text, Canvas.GetTop(text) + dyAll);
			text.Width = actualWidth;
		}
		// Atan returns radians, while RotateTransform takes degrees.
		text.RenderTransform = new RotateTransform(angle / System.Math.PI * 180);

		return text;
	}
}
