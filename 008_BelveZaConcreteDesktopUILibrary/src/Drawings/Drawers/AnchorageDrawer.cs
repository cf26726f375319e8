/*
 * Draws an anchorage force diagram on a WPF Canvas: a polyline through (x, y) force points with
 * its zero axis and a dashed reference line, a blue tensile force outline hatched by eleven evenly
 * spaced vertical lines, and red markers with boxed labels for critical points. The constructor
 * widens the given figure bounds by 3% on each side once. After that, every model point goes
 * through XCoordinateToCanvasCoordinate and YCoordinateToCanvasCoordinate, which fit the padded
 * bounds to the canvas size read at construction. The methods share only these fixed bounds, so
 * their call order does not affect placement once the canvas has been laid out.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
public class AnchorageDrawer
{
    /// <summary>
    /// These hold the padded bounds from the constructor, not the raw values passed in.
    /// </summary>
    protected readonly double _figureMaxHeight;
    protected readonly double _figureMinHeight;
    protected readonly double _figureMaxWidth;
    protected readonly double _figureMinWidth;
    /// <summary>
    /// Read once from ActualHeight and ActualWidth; a later resize of the canvas is not reflected.
    /// </summary>
    protected readonly double _canvasHeight;
    protected readonly double _canvasWidth;

    protected Canvas _canvas;

    private readonly double _margin = 0.03;
    public AnchorageDrawer(Canvas canvas, double figureMaxHeight, double figureMinHeight, double figureMaxWidth, double figureMinWidth)
    {
        _canvas = canvas;
        _canvasHeight = _canvas.ActualHeight;
        _canvasWidth = _canvas.ActualWidth;

        // Padding is 3% of each span. Example: widths 0..10 become -0.3..10.3.
        var figureMarginX = (figureMaxWidth - figureMinWidth) * _margin;
        var figureMarginY = (figureMaxHeight - figureMinHeight) * _margin;

        _figureMaxHeight = figureMaxHeight + figureMarginY;
        _figureMinHeight = figureMinHeight - figureMarginY;
        _figureMaxWidth = figureMaxWidth + figureMarginX;
        _figureMinWidth = figureMinWidth - figureMarginX;
    }

    /// <summary>
    /// Joins the points in list order into one line figure. It then adds a dashed vertical
    /// reference at the last x and a 2 px axis at y=0 from the first x to the last x. Fewer than
    /// two points throw ArgumentException; a null canvas returns before that check.
    /// </summary>
    public void DrawAnchorage(List<(double x, double y)> forces)
    {
        if (_canvas == null) return;

        if (forces.Count() < 2) throw new ArgumentException("Needs at least 2 values in list");

        var linesBuilder = LineShapeBuilder.NewBuilder()
                    .SetStartPoint(XYCoordinateToCanvasPoint(forces.First().x, forces.First().y));

        foreach (var force in forces.Skip(1))
        {
            var point = XYCoordinateToCanvasPoint(force.x, force.y);
            linesBuilder = linesBuilder.AddStraitLineTo(point);
        }

        var linesFigure = linesBuilder.Build();
        _canvas.Children.Add(linesFigure);

        // This line skips the y mapping and spans the full canvas height less 5 px at each end;
        // dashes are 5 and gaps 3 stroke widths long.
        var startLineRef = new System.Windows.Shapes.Line
        {
            StrokeDashArray = new DoubleCollection { 5, 3 },
            Stroke = Brushes.Black,
            StrokeThickness = 1,
            X1 = XCoordinateToCanvasCoordinate(forces.Last().x),
            X2 = XCoordinateToCanvasCoordinate(forces.Last().x),
            Y1 = 5,
            Y2 = (_canvasHeight - 5),
        };

        _canvas.Children.Add(startLineRef);

        var mainLine = new System.Windows.Shapes.Line
        {
            Stroke = Brushes.Black,
            StrokeThickness = 2,
            X1 = XCoordinateToCanvasCoordinate(forces.First().x),
            X2 = XCoordinateToCanvasCoordinate(forces.Last().x),
            Y1 = YCoordinateToCanvasCoordinate(0),
            Y2 = YCoordinateToCanvasCoordinate(0),
        };

        _canvas.Children.Add(mainLine);
    }

    /// <summary>
    /// Starts at (first x, 0), visits every point including the first, then drops to (last x, 0),
    /// so the blue outline meets the axis at both ends. The hatching lines are added after the
    /// outline.
    /// </summary>
    public void DrawTensileForces(List<(double x, double y)> forces)
    {
        if (_canvas == null) return;

        if (forces.Count() < 2) throw new ArgumentException("Needs at least 2 values in list");

        var lines2Builder = EmptyShapeBuilder.NewBuilder()
                        .SetStartPoint(XYCoordinateToCanvasPoint(forces.First().x, 0));

        foreach (var force in forces)
        {
            var point = XYCoordinateToCanvasPoint(force.x, force.y);
            lines2Builder = lines2Builder.AddStraitLineTo(point);
        }

        lines2Builder = lines2Builder.AddStraitLineTo(XYCoordinateToCanvasPoint(forces.Last().x, 0));

        var lines2Figure = lines2Builder.Build();
        lines2Figure.Stroke = Brushes.Blue;
        lines2Figure.StrokeThickness = 1.2;

        _canvas.Children.Add(lines2Figure);
        DrawVerticalLInes(forces);
    }

    /// <summary>
    /// Draws eleven vertical lines from the axis up to the force curve, splitting the x range into
    /// twelve equal parts: x from 0 to 12 gives lines at 1 through 11.
    /// </summary>
    private void DrawVerticalLInes(List<(double x, double y)> forces)
    {
        var forcesStart = forces.Min(item => item.x);
        var forcesEnd = forces.Max(item => item.x);
        var forcesMax = forces.Max(item => item.y);
        var forcesSpacing = forcesEnd - forcesStart;

        var startingLinesCount = 11;

        var forcesRange = forces.Count() / (startingLinesCount + 1);
        var linesSpacing = forcesSpacing / (startingLinesCount + 1);

        for (int startSearch = forcesRange, linesCount = 1; linesCount < startingLinesCount + 1; linesCount++)
        {
            var XRef = forcesStart + (linesSpacing * linesCount);

            // FindLast and Find pick the points on either side of XRef, which relies on the list
            // being sorted by ascending x.
            var left = forces.FindLast(item => item.x <= XRef);
            var right = forces.Find(item => item.x > XRef);


            // Linear interpolation between the two neighbours. Example: left (2,10), right (4,20)
            // and XRef 3 give 10 + 1 * 10/2 = 15.
            var YRef = left.y + (XRef - left.x) * ((right.y - left.y) / (right.x - left.x));

            var linesBuilder = LineShapeBuilder.NewBuilder()
                .SetStartPoint(XYCoordinateToCanvasPoint(XRef, 0));

            linesBuilder = linesBuilder.AddStraitLineTo(XYCoordinateToCanvasPoint(XRef, YRef));

            var linesFigure = linesBuilder.Build();
            linesFigure.Stroke = Brushes.Blue;
            linesFigure.StrokeThickness = 1;

            _canvas.Children.Add(linesFigure);

            startSearch += forcesRange;
        }
    }

    /// <summary>
    /// Marks the point with a red 6 px circle centred on it, by moving the ellipse's top-left
    /// margin back by half its size (integer 6/2 = 3). The label goes above the point and to its
    /// right.
    /// </summary>
    public void DrawCriticalTensileForcePointStart((double x, double y) criticalTensileForcePointStart, string text)
    {
        if (_canvas == null) return;

        var canvasPoint = XYCoordinateToCanvasPoint(criticalTensileForcePointStart.x, criticalTensileForcePointStart.y);
        var pointHeight = 6;

        var color = Brushes.Red;

        _canvas.Children.Add(new Ellipse
        {
            Stroke = color,
            Fill = color,
            StrokeThickness = 1,
            Height = pointHeight,
            Width = pointHeight,
            Margin = new Thickness(canvasPoint.X - pointHeight / 2, canvasPoint.Y - pointHeight / 2, 0, 0)
        });

        DrawStartPointText(canvasPoint.X, canvasPoint.Y, text);
    }

    /// <summary>
    /// Same marker as the start point, but the label is placed above the point and to its left.
    /// </summary>
    public void DrawCriticalTensileForcePointEnd((double x, double y) criticalTensileForcePointEnd, string text)
    {
        if (_canvas == null) return;

        var canvasPoint = XYCoordinateToCanvasPoint(criticalTensileForcePointEnd.x, criticalTensileForcePointEnd.y);
        var pointHeight = 6;

        var color = Brushes.Red;

        _canvas.Children.Add(new Ellipse
        {
            Stroke = color,
            Fill = color,
            StrokeThickness = 1,
            Height = pointHeight,
            Width = pointHeight,
            Margin = new Thickness(canvasPoint.X - pointHeight / 2, canvasPoint.Y - pointHeight / 2, 0, 0)
        });

        DrawEndPointText(canvasPoint.X, canvasPoint.Y, text);
    }

    private Point XYCoordinateToCanvasPoint(double x, double y)
    {
        return new Point(XCoordinateToCanvasCoordinate(x), YCoordinateToCanvasCoordinate(y));
    }

    /// <summary>
    /// Maps x to pixels using the padded bounds from the constructor. The first offset term is zero
    /// because the scale is built from the same span, leaving -min*scale. Example: padded
    /// -0.3..10.3 on a 200 px canvas gives scale about 18.87, so x=0 maps to about 5.66. Equal
    /// bounds give a zero span.
    /// </summary>
    private double XCoordinateToCanvasCoordinate(double x)
    {
        var broadness = _figureMaxWidth - _figureMinWidth;
        var scale = _canvasWidth / broadness;

        var scaleMultiplier = scale;

        var xMargin = (_canvasWidth - broadness * scaleMultiplier) / 2 - _figureMinWidth * scaleMultiplier;
        return x * scaleMultiplier + xMargin;
    }
    /// <summary>
    /// Same mapping for y with 3% padding; canvas y grows downward, so larger model y is drawn
    /// lower.
    /// </summary>
    private double YCoordinateToCanvasCoordinate(double y)
    {

        var broadness = _figureMaxHeight - _figureMinHeight;
        var scale = _canvasHeight / broadness;

        var scaleMultiplier = scale;

        var xMargin = (_canvasHeight - broadness * scaleMultiplier) / 2 - _figureMinHeight * scaleMultiplier;
        var result = y * scaleMultiplier + xMargin;
        return result;
    }

    private VisualBrush GetVisualBrushForTension()
    {
        var path = new Path
        {
            Data = Geometry.Parse("M 15 15 L 15 0"),
            Stroke = Brushes.Blue,
            StrokeThickness = 2
        };


        var parentGrid = new Grid();
        parentGrid.Background = (Brushes.Transparent);
        parentGrid.Children.Add(path);

        VisualBrush visualBrush = new VisualBrush
        {
            Visual = parentGrid,
            TileMode = TileMode.Tile,
            Viewport = new Rect(0, 0, 15, 15),
            ViewportUnits = BrushMappingMode.Absolute,
            Viewbox = new Rect(0, 0, 15, 15),
            ViewboxUnits = BrushMappingMode.Absolute
        };

        return visualBrush;
    }

    /// <summary>
    /// Boxes the label with a 1 px black border and places it 4 px right of the point, with its
    /// bottom 4 px above the point. The top is clamped at 0, so a point near the canvas top keeps
    /// its label on the canvas.
    /// </summary>
    private void DrawStartPointText(double x, double y, string text)
    {
        var textBlock = new TextBlock
        {
            Text = text,
            FontSize = 14,
            Foreground = Brushes.Black,
            Background = Brushes.White
        };

        var border = new Border
        {
            Child = textBlock,
            BorderThickness = new Thickness(1),
            BorderBrush = Brushes.Black
        };

        var textSize = Helpers.CanvasDrawingHelpers.MeasureString(textBlock);

        var additionalMargin = 4;

        Canvas.SetTop(border, Math.Max((y - Math.Ceiling(textSize.Height) - additionalMargin), 0));
        Canvas.SetLeft(border, x + additionalMargin);

        _canvas.Children.Add(border);
    }

    private void DrawEndPointText(double x, double y, string text)
    {
        var textBlock = new TextBlock
        {
            Text = text,
            FontSize = 14,
            Foreground = Brushes.Black,
            Background = Brushes.White
        };

        var border = new Border
        {
            Child = textBlock,
            BorderThickness = new Thickness(1),
            BorderBrush = Brushes.Black
        };

        var textSize = Helpers.CanvasDrawingHelpers.MeasureString(textBlock);

        var additionalMargin = 5;

        Canvas.SetTop(border, Math.Max((y - Math.Ceiling(textSize.Height) - additionalMargin), 0));
        // Subtracting the measured width moves the box left of the point, ending about 5 px before
        // it; the top is clamped at 0 as for the start label.
        Canvas.SetLeft(border, x - textSize.Width - additionalMargin);

        _canvas.Children.Add(border);
    }
}
