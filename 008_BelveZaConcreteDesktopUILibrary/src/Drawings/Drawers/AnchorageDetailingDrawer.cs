/*
 * Draws a beam anchorage detail on a WPF Canvas: the beam outline or flange, stirrups centred
 * along a range, rebar layer lines inside the section and out to the figure bounds, and dimension
 * labels above or below the figure. Every shape goes through XCoordinateToCanvasCoordinate and
 * YCoordinateToCanvasCoordinate, which fit figure units to the canvas size read in the
 * constructor, so the canvas must already be laid out when the drawer is created. DrawBeamSection
 * stores the section height and widths, and DrawStirrups and the rebar layer methods read them, so
 * it must be called first or those shapes are placed using zeros.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.Library.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
public class AnchorageDetailingDrawer
{
    /// <summary>
    /// Figure bounds in model units; together with the canvas size they fix the scale of every
    /// mapped coordinate.
    /// </summary>
    protected readonly double _figureMaxHeight;
    protected readonly double _figureMinHeight;
    protected readonly double _figureMaxWidth;
    protected readonly double _figureMinWidth;
    /// <summary>
    /// Read once from ActualHeight and ActualWidth, so a later resize of the canvas does not change
    /// the mapping.
    /// </summary>
    protected readonly double _canvasHeight;
    protected readonly double _canvasWidth;
    protected readonly Canvas _canvas;

    /// <summary>
    /// Set by DrawBeamSection and read by DrawStirrups and the rebar layer methods; they stay zero
    /// until that call.
    /// </summary>
    private double _sectionHeight;
    private double _sectionStartWidth;
    private double _sectionEndWidth;

    /// <summary>
    /// Padding as a fraction of the figure span on each side: 3% horizontally, and twelve times
    /// that (36%) vertically in YCoordinateToCanvasCoordinate.
    /// </summary>
    private readonly double _margin = 0.03;
    public AnchorageDetailingDrawer(Canvas canvas, double figureMaxHeight, double figureMinHeight, double figureMaxWidth, double figureMinWidth)
    {
        _canvas = canvas;
        _canvasHeight = _canvas.ActualHeight;
        _canvasWidth = _canvas.ActualWidth;
        _figureMaxHeight = figureMaxHeight;
        _figureMinHeight = figureMinHeight;
        _figureMaxWidth = figureMaxWidth;
        _figureMinWidth = figureMinWidth;
    }

    /// <summary>
    /// Passes the builder the points (endWidth,0), (endWidth,height), (startWidth,height),
    /// (startWidth,0) in that order, and keeps the three dimensions for the later drawing calls.
    /// </summary>
    public void DrawBeamSection(double height, double startWidth, double endWidth)
    {
        if (_canvas == null) return;

        _sectionHeight = height;
        _sectionStartWidth = startWidth;
        _sectionEndWidth = endWidth;

        var stairs = ConcreteShapeBuilder.NewBuilder()
                            .SetStartPoint(XYCoordinateToCanvasPoint(endWidth, 0))
                            .AddStraitLineTo(XYCoordinateToCanvasPoint(endWidth, height))
                            .AddStraitLineTo(XYCoordinateToCanvasPoint(startWidth, height))
                            .AddStraitLineTo(XYCoordinateToCanvasPoint(startWidth, 0))
                            .Build();

        _canvas.Children.Add(stairs);
    }

    /// <summary>
    /// Same outline as DrawBeamSection but with flangeHeight; it leaves the stored section
    /// dimensions unchanged.
    /// </summary>
    public void DrawBeamFlange(double flangeHeight, double startWidth, double endWidth)
    {
        if (_canvas == null) return;

        var flange = ConcreteShapeBuilder.NewBuilder()
                            .SetStartPoint(XYCoordinateToCanvasPoint(endWidth, 0))
                            .AddStraitLineTo(XYCoordinateToCanvasPoint(endWidth, flangeHeight))
                            .AddStraitLineTo(XYCoordinateToCanvasPoint(startWidth, flangeHeight))
                            .AddStraitLineTo(XYCoordinateToCanvasPoint(startWidth, 0))
                            .Build();

        _canvas.Children.Add(flange);
    }

    public void DrawStirrups(double x1, double x2, double stirrupsSpacing, ConcreteCoverModel cover)
    {
        if (_canvas == null) return;

        // Half of what is left after fitting whole spacings into x1..x2, so the stirrups sit
        // centred in the range. Example: 0..1000 at spacing 150 leaves 100, so forMod is 50 and
        // stirrups fall at 50, 200, 350 and so on up to 950.
        var forMod = (x2 - x1) % stirrupsSpacing / 2;

        // When the range is an exact multiple of the spacing the remainder is zero, so the first
        // stirrup starts half a spacing in: 0..600 at 150 gives stirrups at 75, 225, 375 and 525.
        if (forMod == 0
            || forMod > stirrupsSpacing / 2)
        {
            forMod = stirrupsSpacing / 2;
        }

        for (double x = x1 + forMod; x < x2; x += stirrupsSpacing)
        {
            var _x = XCoordinateToCanvasCoordinate(x);

            // Each stirrup is a vertical line from cover.Bottom inside the y=_sectionHeight edge
            // to cover.Top inside y=0, so it depends on the height stored by DrawBeamSection.
            var stirrups = new System.Windows.Shapes.Line
            {
                X1 = _x,
                X2 = _x,
                Y1 = YCoordinateToCanvasCoordinate(_sectionHeight - cover.Bottom * 1 + 0d),
                Y2 = YCoordinateToCanvasCoordinate(0 + cover.Top * 1 + 0d),
                StrokeThickness = 0.5,
                Stroke = Brushes.Black,
                Fill = Brushes.Black,
            };
            _canvas.Children.Add(stirrups);
        }
    }

    public void DrawRebarLayers(IEnumerable<double> rebarLayersDistanceFromEdge)
    {
        var startCoordinateX = XCoordinateToCanvasCoordinate(_sectionStartWidth);
        var endCoordinateX = XCoordinateToCanvasCoordinate(_sectionEndWidth);

        // Distinct drops repeated distances, so each line is drawn once. The y value is half the
        // section height minus the distance, which measures distances from mid-height toward y=0:
        // height 0.6 and distance 0.25 put the line at y=0.05.
        foreach (var layer in rebarLayersDistanceFromEdge.Distinct())
        {
            var startCoordinateY = 0d; 
            startCoordinateY = YCoordinateToCanvasCoordinate(-layer + _sectionHeight / 2);
            _canvas.Children.Add(GetRebarLayerLine(startCoordinateX, endCoordinateX, startCoordinateY));
        }
    }

    /// <summary>
    /// Runs each layer line from the section end out to the figure's maximum width.
    /// </summary>
    public void DrawAnchorageRebarLayersAtEnd(IEnumerable<double> rebarLayersDistanceFromEdge)
    {
        DrawAnchorageRebarLayers(rebarLayersDistanceFromEdge, _sectionEndWidth, _figureMaxWidth);
    }

    /// <summary>
    /// Runs each layer line from the section start back to the figure's minimum width.
    /// </summary>
    public void DrawAnchorageRebarLayersAtStart(IEnumerable<double> rebarLayersDistanceFromEdge)
    {
        DrawAnchorageRebarLayers(rebarLayersDistanceFromEdge, _sectionStartWidth, _figureMinWidth);
    }

    /// <summary>
    /// Both labels share one dimension line at y, with topText above it and bottomText below it.
    /// When both are given, the bottom label is drawn with hideExtreLines set, which applies
    /// HideMeasurementLine to it.
    /// </summary>
    public void DrawTopMeasurement(double x1, double x2, string? topText = null, string? bottomText = null)
    {
        var y1 = YCoordinateToCanvasCoordinate(0);
        // y1 equals the first term, so y is half of the mapped y=0. With y=0 at 20 px, the line
        // sits at 10 px, midway between the canvas top and the figure top.
        var y = YCoordinateToCanvasCoordinate(0d) - (y1 / 2);

        var isTopTextSet = false;

        if (topText != null)
        {
            DrawMeasurement(XCoordinateToCanvasCoordinate(x1), XCoordinateToCanvasCoordinate(x2), y, topText);
            isTopTextSet = true;
        }

        if (bottomText != null)
        {
            DrawMeasurement(XCoordinateToCanvasCoordinate(x1), XCoordinateToCanvasCoordinate(x2), y, bottomText, true, isTopTextSet);
        }
    }

    public void DrawBottomMeasurement(double x1, double x2, string? topText = null, string? bottomText = null)
    {
        var y1 = YCoordinateToCanvasCoordinate(0);
        // Places the line below the mapped figure maximum height, offset by half the mapped y=0,
        // which mirrors the gap that DrawTopMeasurement leaves above the figure.
        var y = YCoordinateToCanvasCoordinate(_figureMaxHeight) + (y1 / 2);

        var isTopTextSet = false;

        if (topText != null)
        {
            DrawMeasurement(XCoordinateToCanvasCoordinate(x1), XCoordinateToCanvasCoordinate(x2), y, topText);
            isTopTextSet = true;
        }

        if (bottomText != null)
        {
            DrawMeasurement(XCoordinateToCanvasCoordinate(x1), XCoordinateToCanvasCoordinate(x2), y, bottomText, true, isTopTextSet);
        }
    }

    /// <summary>
    /// Draws one horizontal line per distinct layer between startWidth and endWidth, using the same
    /// mid-height offset as DrawRebarLayers; it reads _sectionHeight from DrawBeamSection.
    /// </summary>
    public void DrawAnchorageRebarLayers(IEnumerable<double> rebarLayersDistanceFromEdge, double startWidth, double endWidth)
    {
        var startCoordinateX = XCoordinateToCanvasCoordinate(startWidth);
        var endCoordinateX = XCoordinateToCanvasCoordinate(endWidth);

        foreach (var layer in rebarLayersDistanceFromEdge.Distinct())
        {
            var startCoordinateY = 0d;
            startCoordinateY = YCoordinateToCanvasCoordinate(-layer + _sectionHeight / 2);
            _canvas.Children.Add(GetRebarLayerLine(startCoordinateX, endCoordinateX, startCoordinateY));
        }
    }

    /// <summary>
    /// x1, x2 and y are already in canvas units. The shape is built with font size 12 and added to
    /// the canvas by the built shape itself.
    /// </summary>
    private void DrawMeasurement(double x1, double x2, double y, string text, bool setTextBelowLine = false, bool hideExtreLines = false)
    {
        var measurements = MeasurementsShapeBuilder.NewBuilder()
                                                   .SetStartPoint(new Point(x1, y))
                                                   .SetEndPoint(new Point(x2, y))
                                                   .SetFontSize(12)
                                                   .SetText(text)
                                                   .SetTextPosition(setTextBelowLine);

        if (hideExtreLines)
        {
            measurements = measurements.HideMeasurementLine();
        }

        measurements.Build().AddThisShapeToCanvas(_canvas);
    }

    /// <summary>
    /// Horizontal line at y1, in canvas units, from x1 to x2.
    /// </summary>
    private System.Windows.Shapes.Line GetRebarLayerLine(double x1, double x2, double y1)
    {
        var rebarLayer = new System.Windows.Shapes.Line
        {
            X1 = x1,
            X2 = x2,
            Y1 = y1,
            Y2 = y1,
            StrokeThickness = 1,
            Stroke = Brushes.Black,
            Fill = Brushes.Gray,
        };

        return rebarLayer;
    }

    private Point XYCoordinateToCanvasPoint(double x, double y)
    {
        return new Point(XCoordinateToCanvasCoordinate(x), YCoordinateToCanvasCoordinate(y));
    }

    /// <summary>
    /// Maps a model x to canvas pixels. The span is the figure width plus 3% padding on each side,
    /// the scale fits that span to the canvas width, and the offset moves the padded minimum to
    /// pixel 0. The first offset term is zero because the scale comes from the same span. Example:
    /// width 0..10 on a 200 px canvas gives padding 0.3, span 10.6 and scale about 18.87, so x=0
    /// maps to about 5.66 and x=10 to about 194.34. The bounds must differ, or the span is zero.
    /// </summary>
    private double XCoordinateToCanvasCoordinate(double x)
    {
        // this is just a simple way to ensure that if line length is certain that it fits into canvas
        var figureMarginX = (_figureMaxWidth - _figureMinWidth) * _margin;
        var figureMaxWidth = (_figureMaxWidth + figureMarginX) - (_figureMinWidth - figureMarginX);

        var scale = _canvasWidth / figureMaxWidth;
        var scaleMultiplier = scale;
        var xMargin = (_canvasWidth - figureMaxWidth * scaleMultiplier) / 2 - (_figureMinWidth - figureMarginX) * scaleMultiplier;

        return x * scaleMultiplier + xMargin;
    }

    /// <summary>
    /// Same mapping as for x but with 36% padding on each side. Example: height 0..1 on a 100 px
    /// canvas gives padding 0.36, span 1.72 and scale about 58.14, so y=0 maps to about 20.93 and
    /// y=1 to about 79.07. Larger model y is drawn lower on the canvas.
    /// </summary>
    private double YCoordinateToCanvasCoordinate(double y)
    {
        // this is just a simple way to ensure that if line length is certain that it fits into canvas
        var figureMarginY = (_figureMaxHeight - _figureMinHeight) * (_margin * 12);
        var figureMaxHeight = (_figureMaxHeight + figureMarginY) - (_figureMinHeight - figureMarginY);

        var scaleY = _canvasHeight / figureMaxHeight;
        var scaleMultiplier = scaleY;
        var yMargin = (_canvasHeight - figureMaxHeight * scaleMultiplier) / 2 - (_figureMinHeight - figureMarginY) * scaleMultiplier;

        return y * scaleMultiplier + yMargin;
    }
}
