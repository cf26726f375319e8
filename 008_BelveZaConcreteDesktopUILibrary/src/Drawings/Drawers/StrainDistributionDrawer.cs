/*
 * Draws a linear strain distribution over a section depth on a WPF canvas: the strain profile,
 * single strain bars, the neutral-axis line and labels, and it can rotate the drawn shapes. Strain
 * falls linearly from the concrete strain at the top to zero at the neutral-axis depth, and the
 * horizontal figure width is derived from that profile. Figure coordinates have y pointing upward
 * from the section bottom, so a depth measured from the top enters as figureHeight − depth, and
 * both axes are centred on the canvas. The canvas size is read in the constructor. Each drawing
 * and labelling method except Rotate returns without drawing when the neutral-axis depth is zero.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using Shape = System.Windows.Shapes.Shape;
using Line = System.Windows.Shapes.Line;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

internal class StrainDistributionDrawer
{
    private readonly double _concreteStrain;
    private readonly double _deptOfNeutralAxis;
    private readonly double _minDepth;
    private readonly double _maxDepth;
    private readonly double _figureHeight;
    private readonly double _figureWidth;
    /// <summary>
    /// Fraction of each canvas dimension left empty, split around the centred figure.
    /// </summary>
    private readonly double _margin = .3;
    private readonly double _canvasHeight;
    private readonly double _canvasWidth;
    private Canvas _canvas;

    internal StrainDistributionDrawer(Canvas canvas, double figureHeight, double concreteStrain,
        double deptOfNeutralAxis, double maxDepth, double minDepth)
    {
        _canvas = canvas;
        _canvasHeight = _canvas.ActualHeight;
        _canvasWidth = _canvas.ActualWidth;
        _figureHeight = figureHeight;
        _concreteStrain = concreteStrain;
        _deptOfNeutralAxis = deptOfNeutralAxis;
        // GetFigureWidth reads _concreteStrain and _deptOfNeutralAxis, so it must run after they
        // are assigned.
        _figureWidth = GetFigureWidth();
        _maxDepth = maxDepth;
        _minDepth = minDepth;
    }

    internal void DrawStrainAxis(double maxDepth, double minDepth)
    {
        if (_deptOfNeutralAxis == 0) return;
        double centerWidth = GetCenterWidth();
        // Outlines the diagram: from the axis at minDepth up to the top, out to the top strain,
        // diagonally to the bottom strain, back to the axis, then down to maxDepth; the depth
        // arguments are used here, not the stored fields.
        var strainAxis = EmptyShapeBuilder.NewBuilder()
            .SetStartPoint(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - minDepth))
            .AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight))
            .AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth + GetStrain(0), _figureHeight))
            .AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth + GetStrain(_figureHeight), 0))
            .AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, 0))
            .AddStraitLineTo(XYCoordinateToCanvasPoint(centerWidth, _figureHeight - maxDepth))
            .Build();
        _canvas.Children.Add(strainAxis);
    }

    internal void DrawStrain(double depth)
    {
        // Skips a zero depth, a non-finite strain and a zero neutral-axis depth; otherwise the bar
        // runs from the axis to the strain value at y = figureHeight − depth.
        if(depth != 0 && double.IsFinite(GetStrain(depth)) && _deptOfNeutralAxis != 0)
        {
        var line = new System.Windows.Shapes.Line
        {
            X1 = XCoordinateToCanvasCoordinate(GetCenterWidth()),
            X2 = XCoordinateToCanvasCoordinate(GetCenterWidth() + GetStrain(depth)),
            Y1 = YCoordinateToCanvasCoordinate(_figureHeight - depth),
            Y2 = YCoordinateToCanvasCoordinate(_figureHeight - depth),
            StrokeThickness = 2,
            Stroke = System.Windows.Media.Brushes.Black,
        };
        _canvas.Children.Add(line);
        }
    }

    internal void DrawDottedLine()
    {
        if(_deptOfNeutralAxis != 0 && double.IsFinite(GetStrain(_deptOfNeutralAxis)) && _deptOfNeutralAxis != 0)
        {
            // Canvas y of the neutral axis; the line overhangs the figure by 30% of its width on
            // both sides and is dashed 3 on and 5 off, in units of the stroke thickness.
            var depth = _figureHeight - _deptOfNeutralAxis;
            Line dottedLine = new()
            {
                X1 = XCoordinateToCanvasCoordinate(-_figureWidth * .3),
                X2 = XCoordinateToCanvasCoordinate(_figureWidth * 1.3),
                Y1 = YCoordinateToCanvasCoordinate(depth),
                Y2 = YCoordinateToCanvasCoordinate(depth),
                StrokeThickness = 1.4,
                Stroke = System.Windows.Media.Brushes.Black,
                StrokeDashArray = [3, 5]
            };
            _canvas.Children.Add(dottedLine);
        }
    }

    internal void WriteNotation(double rotation, string strainNotationText = "ε_{c}")
    {
        if (_deptOfNeutralAxis == 0) return;
        AddStrainNotation(rotation, strainNotationText);
        AddDeptOfNeutralAxisMeasurement(rotation);
        AddSectionalForcesDescription();
    }

    internal void Rotate(double rotation)
    {
        foreach (var shape in _canvas.Children.OfType<Shape>())
        {
            // Every Shape on the canvas, including any added by other code, has its
            // RenderTransform replaced by a rotation about the canvas centre, which is where the
            // figure centre maps.
            shape.RenderTransform = new RotateTransform(rotation, XCoordinateToCanvasCoordinate(_figureWidth / 2), YCoordinateToCanvasCoordinate(_figureHeight / 2));
        }
    }

    private void AddStrainNotation(double rotation, string strainNotationText)
    {
        var depth = _figureHeight;
        var verticalOffset = -2;
        // The label sits 20 pixels right of the end of the top strain and 2 pixels up, then is
        // rotated by hand about the same centre that Rotate uses.
        var coordinate = RotatedXYCoordinate(XCoordinateToCanvasCoordinate(GetCenterWidth() + _concreteStrain) + 20, YCoordinateToCanvasCoordinate(depth) + verticalOffset, rotation);
        new MeasurementsTextModel(_canvas, coordinate.X, coordinate.Y, HorizontalAlignment.Center, VerticalAlignment.Center, strainNotationText, 15);
    }

    private void AddSectionalForcesDescription()
    {
        double fontSize = 16;
        // The font shrinks when the margin is small: for a canvas 100 high, 0.3·100·0.4 = 12 is
        // below 16, so the size becomes 0.3·100·0.3 = 9.
        if (_margin * _canvasHeight * .4 < fontSize) fontSize = _margin * _canvasHeight * .3;
        var sfd = new SectionalForcesDescription(_canvasWidth / 2, fontSize / 1.5, fontSize);
        sfd.DrawText(_canvas, "ε");

        _canvas.Children.Add(sfd);
    }

    private void AddDeptOfNeutralAxisMeasurement(double rotation)
    {
        // The dimension runs from the top to the neutral axis; Min and Max keep start and end
        // ordered when the neutral axis lies below the bottom, and the line is shifted 24 pixels
        // left of the axis.
        var top = _figureHeight - _deptOfNeutralAxis;
        var bottom = _figureHeight;
        var start = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Min(bottom, top));
        var end = XYCoordinateToCanvasPoint(GetCenterWidth(), Math.Max(bottom, top));
        start.X -= 24;
        end.X -= 24;
        var measurementsShape = MeasurementsShapeBuilder.NewBuilder()
            .SetStartPoint(RotatedXYCoordinate(start,rotation))
            .SetEndPoint(RotatedXYCoordinate(end,rotation))
            .SetFontSize(12)
            .SetText("x")
        .Build();
        measurementsShape.AddThisShapeToCanvas(_canvas);
    }

    private double GetStrain(double depth)
    {
        // Linear profile: with a concrete strain of 3.5 and the neutral axis at 10, depth 0 gives
        // 3.5, depth 10 gives 0 and depth 20 gives −3.5.
        return _concreteStrain - (_concreteStrain/_deptOfNeutralAxis) * depth;
    }

    /// <summary>
    /// Concrete strain plus the larger magnitude at top or bottom; with 3.5, x = 10 and a height of
    /// 20 this gives 3.5 + 3.5 = 7.
    /// </summary>
    private double GetFigureWidth()
    {
        if (_deptOfNeutralAxis == 0) return 0;
        else return _concreteStrain + Math.Max(Math.Abs(GetStrain(_figureHeight)), Math.Abs(GetStrain(0)));
    }

    private double GetCenterWidth()
    {
        // Equals half of GetFigureWidth, so the strain axis sits at the figure's horizontal
        // middle, 3.5 in the example above.
        return (Math.Max(Math.Abs(GetStrain(_figureHeight)), Math.Abs(GetStrain(0))) + _concreteStrain) / 2;
    }

    protected Point XYCoordinateToCanvasPoint(double x, double y) 
        => new(XCoordinateToCanvasCoordinate(x), YCoordinateToCanvasCoordinate(y));

    protected double XCoordinateToCanvasCoordinate(double x)
    {
        var scale = GetScaleForWidthOnly();
        // Centres the figure: x = figureWidth/2 maps to half the canvas width.
        double xPoint = (x - _figureWidth / 2) * scale + _canvasWidth / 2;
        return xPoint;
    }

    protected double YCoordinateToCanvasCoordinate(double y)
    {
        var scale = GetYScale();
        double yPoint = (_figureHeight / 2 - y) * scale + _canvasHeight / 2;
        return yPoint;
    }

    private double GetYScale()
    {
        var bounding = _canvasHeight;
        // 70% of the height spans from min(0, minDepth) up to figureHeight, so a negative minDepth
        // extends the range below the bottom. Only NaN throws, for example a zero-height canvas
        // over a zero range; an infinite scale passes through.
        var scale = (bounding - (bounding * _margin)) / (_figureHeight - Math.Min(0, _minDepth));
        if (double.IsNaN(scale)) throw new Exception("Unknown y scale");
        return scale;
    }

    private double GetScaleForWidthOnly()
    {
        var bounding = _canvasWidth;
        // Leaves the figure about 0.7/1.95 ≈ 36% of the canvas width; for example, a canvas 400
        // wide and a figure width of 7 give 280/13.65 ≈ 20.5 pixels per unit.
        var scale = (bounding - (bounding * _margin)) / (_figureWidth * 1.95);
        if (double.IsNaN(scale)) throw new Exception("Unknown x scale");
        return scale;
    }

    protected Point RotatedXYCoordinate(Point point, double rotation)
    {
      return RotatedXYCoordinate(point.X, point.Y, rotation);
    }

    protected Point RotatedXYCoordinate(double x, double y, double rotation)
    {
        // Converts degrees to radians, then applies a standard rotation about the canvas image of
        // the figure centre; because y points down on screen, a positive angle turns clockwise,
        // matching RotateTransform.
        var angle = (rotation * Math.PI) / 180;
        var cx = XCoordinateToCanvasCoordinate(_figureWidth / 2);
        var cy = YCoordinateToCanvasCoordinate(_figureHeight / 2);
        var x1 = x - cx;
        var y1 = y - cy;
        var xBottomRotated = x1 * Math.Cos(angle) - y1 * Math.Sin(angle) + cx;
        var yBottomRotated = x1 * Math.Sin(angle) + y1 * Math.Cos(angle) + cy;
        return new Point(xBottomRotated, yBottomRotated);
    }
}
