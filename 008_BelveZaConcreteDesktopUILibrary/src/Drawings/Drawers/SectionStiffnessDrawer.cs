/*
 * Plots stiffness values as small dots against a position along a member and draws the axes for
 * that plot on a WPF canvas. The canvas size is read once in the constructor, so the drawer must
 * be built after layout has given the canvas its ActualWidth and ActualHeight. Positions map
 * linearly from the figure span onto the canvas width inside a 10% margin. Stiffness is divided by
 * a maximum, so values from 0 to 1 fill the height inside the same margin.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using Shape = System.Windows.Shapes.Shape;
using Line = System.Windows.Shapes.Line;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

internal class SectionStiffnessDrawer
{
    /// <summary>
    /// Fraction of the canvas width and height kept free on each side; both mappings and the axes
    /// in DrawGraph use it, so changing it moves the data and the axes together.
    /// </summary>
    internal static readonly double _margin = 0.1;
    private readonly double _figureStart;
    private readonly double _figureEnd;
    private readonly double _figureWidth;
    /// <summary>
    /// Stiffness is plotted as a ratio to the maximum, so the vertical figure range is 0 to 1.
    /// </summary>
    private readonly double _figureHeight = 1;
    private readonly double _canvasHeight;
    private readonly double _canvasWidth;
    private Canvas _canvas;

    internal SectionStiffnessDrawer(Canvas canvas, double figureStart, double figureEnd)
    {
        _canvas = canvas;
        _canvasHeight = _canvas.ActualHeight;
        _canvasWidth = _canvas.ActualWidth;
        _figureStart = figureStart;
        _figureEnd = figureEnd;
        _figureWidth = figureEnd - figureStart; ;
    }

    internal void DrawStiffness(IEnumerable<StiffnessCoordinateDrawModel> stiffnesses, double maxStiffness, Brush brush)
    {
        if (stiffnesses == null || !stiffnesses.Any()) return;
        // Entries that are equal under the model's equality are drawn only once.
        var distinctStiffness = stiffnesses.Distinct();
        foreach (var stiffness in distinctStiffness)
        {
            // Dividing by maxStiffness gives a 0..1 height; a ratio of 0 lands at 90% of canvas
            // height and a ratio of 1 at 10%.
            var stfPoint = XYCoordinateToCanvasPoint(stiffness.Coordinate, stiffness.Stiffness/maxStiffness);
            var ellipseW = 2;
            // The 2-pixel dot is positioned through Margin, so its top-left corner, not its
            // centre, sits on the mapped point.
            _canvas.Children.Add(new Ellipse
            {
                Stroke = brush,
                StrokeThickness = 1,
                Height = ellipseW,
                Width = ellipseW,
                Fill = brush,
                Margin = new Thickness(stfPoint.X,stfPoint.Y,0,0)
            });
        }
    }

    internal void DrawGraph(string stiffnesText = "EI")
    {
        // Bottom-right corner of the plot area: X equals the canvas position of _figureEnd and Y
        // that of a zero stiffness ratio.
        var start = new Point(_canvasWidth - _canvasWidth * _margin, _canvasHeight - (_canvasHeight * _margin));
        var arrowWidthArrow = ArrowShapeBuilder.NewBuilder()
            .SetToPoint(new Point(start.X + (_canvasWidth * _margin * .5), start.Y))
            .SetArrowLenghtPoint(_canvasWidth - (_canvasWidth * _margin * 1.5) + 4)
            .BuildLeftPointing();
        _canvas.Children.Add(arrowWidthArrow);

        // Top of the vertical axis, at 10% of the width (the canvas position of _figureStart) and
        // half a margin below the top edge.
        var top = new Point(_canvasWidth * _margin, _canvasHeight * _margin * .5);
        var heightArrow = ArrowShapeBuilder.NewBuilder()
            .SetToPoint(new Point(top.X, top.Y))
            .SetArrowLenghtPoint(_canvasHeight - (_canvasHeight * _margin * 1.5) + 4)
            .BuildUpPointing();
        _canvas.Children.Add(heightArrow);

        // The end and start values are written 5 pixels below the axis, under the points where the
        // data mapping places them.
        new MeasurementsTextModel(_canvas,start.X, start.Y  + 5,HorizontalAlignment.Center, VerticalAlignment.Top, _figureEnd.ToString(), 12);
        new MeasurementsTextModel(_canvas,top.X, start.Y + 5, HorizontalAlignment.Center, VerticalAlignment.Top, _figureStart.ToString(), 12);

        // An 8-pixel tick marks the figure end on the horizontal axis.
        var verticalline = new Line();
        verticalline.Stroke = System.Windows.Media.Brushes.Black;
        verticalline.X1 = start.X;
        verticalline.X2 = start.X;
        verticalline.Y1 = start.Y - 4;
        verticalline.Y2 = start.Y + 4;
        verticalline.StrokeThickness = 1;
        _canvas.Children.Add(verticalline);
        new MeasurementsTextModel(_canvas, start.X+_canvasWidth*_margin*.5, start.Y, HorizontalAlignment.Left, VerticalAlignment.Center, "x",15);
        new MeasurementsTextModel(_canvas, top.X, top.Y, HorizontalAlignment.Center, VerticalAlignment.Bottom, stiffnesText, 12);
    }
    

    /// <summary>
    /// Maps a canvas X back along the figure as (X − 10% of width)/scale, which gives the distance
    /// from _figureStart; for a 500-wide canvas and a span of 0 to 10 the scale is 40, so X = 250
    /// gives 5. A zero span returns 0.
    /// </summary>
    internal double CanvasPointToXCoordinate(Point point)
    {
        double figureWidth = _figureEnd - _figureStart;
        if (figureWidth == 0) return 0;
        double scale = ((_canvasWidth - _canvasWidth * _margin * 2) / (figureWidth));
        double x = ((point.X - _canvasWidth * _margin) / scale);
        return x;
    }

    private Point XYCoordinateToCanvasPoint(double x, double y) 
        => new(XCoordinateToCanvasCoordinate(x), YCoordinateToCanvasCoordinate(y));

    /// <summary>
    /// Linear map with _figureStart at 10% of the width and _figureEnd at 90%; with the same canvas
    /// and span, x = 5 gives 5·40 + 50 = 250.
    /// </summary>
    private double XCoordinateToCanvasCoordinate(double x)
    {
        double figureWidth = _figureEnd - _figureStart;
        if (figureWidth == 0) return 0;
        double scale = ((_canvasWidth - _canvasWidth * _margin * 2)/(figureWidth));
        double xPoint = (x * scale) + (_canvasWidth * _margin) - (_figureStart* scale);
        return xPoint;
    }

    /// <summary>
    /// Flips the axis so larger values go up: y = 0 gives 0.5·0.8H + 0.5H = 0.9H, and y = 1 gives
    /// 0.1H.
    /// </summary>
    private double YCoordinateToCanvasCoordinate(double y)
    {
        double scale = (_canvasHeight- _canvasHeight * _margin *2) / (_figureHeight);
        double yPoint = (_figureHeight / 2 - (y)) * scale + _canvasHeight / 2;
        return yPoint;
    }
}
