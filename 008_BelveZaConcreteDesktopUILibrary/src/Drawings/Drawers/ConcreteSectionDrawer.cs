/*
 * Base for drawing concrete cross-sections on a WPF canvas: subclasses supply outline, stirrup,
 * neutral-axis and charred geometry, and this class assembles them and maps figure coordinates to
 * canvas pixels. Figure coordinates have y growing upward and are scaled uniformly so the figure
 * fits the canvas with a margin, centred on the canvas; SetVerticalFit switches to a scale driven
 * by a given depth and centre. Each draw method adds the concrete first, then stirrups, then
 * longitudinal bars, so bars appear on top. Canvas size is read once in the constructor, while
 * every draw method returns without drawing when the live canvas has no size.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using BelveZa.Concrete.DesktopUI.Library.UserControls.HeatMap;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using Shape = System.Windows.Shapes.Shape;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

internal abstract class ConcreteSectionDrawer
{
    /// <summary>
    /// Figure size in model units; its centre is the rotation centre and, by default, the point
    /// mapped to the canvas centre.
    /// </summary>
    protected readonly double _figureHeight;
    protected readonly double _figureWidth;
    /// <summary>
    /// Both stay null until SetVerticalFit is called; once the depth is set it alone decides the
    /// scale.
    /// </summary>
    protected double? _verticalFitDepth;
    protected double? _verticalFitCenter;
    /// <summary>
    /// Captured at construction, so later resizing of the canvas does not change the mapping of
    /// this instance.
    /// </summary>
    protected readonly double _canvasHeight;
    protected readonly double _canvasWidth;
    protected Canvas _canvas;
    /// <summary>
    /// Defaults to an empty list so drawing without bars adds nothing.
    /// </summary>
    internal IEnumerable<RebarCrossSectionDrawModel> LongitudinalRebars { get; init; } = new List<RebarCrossSectionDrawModel>();
    /// <summary>
    /// Fraction of the smaller canvas side kept free around the figure; DrawHeatMap lowers it
    /// permanently for this instance.
    /// </summary>
    private double _margin = 0.33;
    /// <summary>
    /// Fraction of the canvas height kept free when the vertical fit is active.
    /// </summary>
    private double _verticalFitMargin = 0.3;

    internal ConcreteSectionDrawer(Canvas canvas, double figureHeight, double figureWidth)
    {
        _canvas = canvas;
        _canvasHeight = _canvas.ActualHeight;
        _canvasWidth = _canvas.ActualWidth;
        _figureHeight = figureHeight;
        _figureWidth = figureWidth;
    }

    internal abstract void DrawMeasurement();
    protected abstract Shape GetConcreteShape();
    protected abstract Shape GetConcreteShape(double neutralAxis, double lambdaNeutralAxis, double rotation);

    protected abstract IEnumerable<ConcreteShape> GetCharredConcreteShape(double neutralAxis,
                                                                          double lambdaNeutralAxis,
                                                                          double rotation,
                                                                          ICharredDistances charredDistances);
    protected abstract IEnumerable<Shape> GetShearReinforcement();
    protected abstract Rect GetNeutralAxisRect(double neutralAxis);
    protected abstract void GetStirrupHeatText(double stirrupTemperature);

    /// <summary>
    /// Same order as DrawSectionWithNeutralAxis, but the concrete comes as several shapes and the
    /// bars go through the overridable charred hook.
    /// </summary>
    internal void DrawSectionWithCharredNeutralAxis(double neutralAxis, double lambdaNeutralAxis, double rotation, ICharredDistances charredDistances)
    {
        if (_canvas.ActualHeight <= 0 || _canvas.ActualWidth <= 0) return;
        var concreteShape = GetCharredConcreteShape(neutralAxis, lambdaNeutralAxis, rotation, charredDistances);
        foreach (var shape in concreteShape) _canvas.Children.Add(shape);
        var shearReinforcementShapes = GetShearReinforcement();
        foreach (var shearReinforcement in shearReinforcementShapes) _canvas.Children.Add(shearReinforcement);
        var longitudinalReinforcementShapes = GetLongitudinalReinforcementForCharred(neutralAxis, rotation, charredDistances);
        foreach (var longitudinalReinforcement in longitudinalReinforcementShapes) _canvas.Children.Add(longitudinalReinforcement);
    }

    internal void DrawSectionWithNeutralAxis(double neutralAxis, double lambdaNeutralAxis, double rotation)
    {
        if (_canvas.ActualHeight <= 0 || _canvas.ActualWidth <= 0) return;
        _canvas.Children.Add(GetConcreteShape(neutralAxis, lambdaNeutralAxis, rotation));
        var shearReinforcementShapes = GetShearReinforcement();
        foreach (var shearReinforcement in shearReinforcementShapes) _canvas.Children.Add(shearReinforcement);
        var longitudinalReinforcementShapes = GetLongitudinalReinforcement(neutralAxis, rotation);
        foreach (var longitudinalReinforcement in longitudinalReinforcementShapes) _canvas.Children.Add(longitudinalReinforcement);
    }

    internal void DrawSection()
    {
        if (_canvas.ActualHeight <= 0 || _canvas.ActualWidth <= 0) return;
        _canvas.Children.Add(GetConcreteShape());
        var shearReinforcementShapes = GetShearReinforcement();
        foreach (var shearReinforcement in shearReinforcementShapes) _canvas.Children.Add(shearReinforcement);
        var longitudinalReinforcementShapes = GetLongitudinalReinforcement();
        foreach (var longitudinalReinforcement in longitudinalReinforcementShapes) _canvas.Children.Add(longitudinalReinforcement);
    }

    /// <summary>
    /// Highlighted bars are rebuilt from the given models, filled red and added last so they cover
    /// the normal bars drawn earlier.
    /// </summary>
    internal virtual void DrawHighLight(IEnumerable<RebarCrossSectionDrawModel> longitudinalRebars)
    {
        if (_canvas.ActualHeight <= 0 || _canvas.ActualWidth <= 0) return;
        IEnumerable<Shape> longitudinalReinforcementShapes = GetLongitudinalReinforcement(longitudinalRebars);
        foreach (var longitudinalReinforcement in longitudinalReinforcementShapes)
        {
            longitudinalReinforcement.Fill = Brushes.Red;
            _canvas.Children.Add(longitudinalReinforcement);
        }
    }

    internal void DrawHeatMap(HeatMapDrawModel drawModel, bool showToolTip, bool showReinforcementText)
    {
        if (_canvas.ActualHeight <= 0 || _canvas.ActualWidth <= 0) return;
        // A smaller margin enlarges the figure for the heat map; because the field is not
        // restored, later draws on this instance use it too.
        _margin = 0.105;
        GetConcreteHeatMap(drawModel.ConcreteTemperatures, showToolTip);
        var shearReinforcementShapes = GetShearReinforcement();
        foreach (var shearReinforcement in shearReinforcementShapes)
        {
            // Stirrups and bars ignore hit testing so the mouse reaches the temperature cells
            // beneath them and their tooltips still appear.
            shearReinforcement.IsHitTestVisible = false;
            _canvas.Children.Add(shearReinforcement);
        }

        var longitudinalReinforcementShapes = GetLongitudinalReinforcement();
        foreach (var longitudinalReinforcement in longitudinalReinforcementShapes)
        {
            longitudinalReinforcement.IsHitTestVisible = false;
            _canvas.Children.Add(longitudinalReinforcement);
        }

        if (showReinforcementText)
        {
            GetRebarTemperaturesText(drawModel.RebarTemperatures);
            GetStirrupHeatText(drawModel.StirrupTemperature);
        }
    }

    internal void DrawAxies()
    {
        AddAxies();
    }


    internal double GetFigureHeight()
    {
        return _figureHeight;
    }

    internal double GetFigureWidth()
    {
        return _figureWidth;
    }

    /// <summary>
    /// Draws the stored bars; the overload below does the building for any bar list, which
    /// DrawHighLight also uses.
    /// </summary>
    protected virtual IEnumerable<Shape> GetLongitudinalReinforcement()
    {
        return GetLongitudinalReinforcement(LongitudinalRebars);
    }

    protected IEnumerable<Shape> GetLongitudinalReinforcement(IEnumerable<RebarCrossSectionDrawModel> longitudinalRebars)
    {
        var shapes = new List<Shape>();
        foreach (var rebar in longitudinalRebars)
        {
            // A null RebarIsNotInUse is treated as in use; the bar's Y is subtracted from the
            // figure height, so it is measured downward from the top edge, e.g. height 500 and Y
            // 50 put the bar 50 units below the top.
            shapes.Add(RebarCrossSectionShapeBuilder.NewBuilder().SetMakeTransparent(rebar.RebarIsNotInUse ?? false)
                                                    .SetCrossSection(XYCoordinateToCanvasPoint(rebar.XCoordinate, _figureHeight - rebar.YCoordinate), ConvertToCanvasDistance(rebar.Diameter))
                                                    .Build());
        }
        return shapes.AsReadOnly();
    }
    
    /// <summary>
    /// Builds the stored bars in the same positions and with the same transparency rule as the list
    /// overload.
    /// </summary>
    protected IEnumerable<Shape> GetLongitudinalReinforcement(double neutralAxis, double rotation)
    {
        var shapes = new List<Shape>();
        foreach (var rebar in LongitudinalRebars)
        {
            var center = XYCoordinateToCanvasPoint(rebar.XCoordinate, _figureHeight - rebar.YCoordinate);
            shapes.Add(RebarCrossSectionShapeBuilder.NewBuilder().SetMakeTransparent(rebar.RebarIsNotInUse ?? false)
                                                    .SetCrossSection(center, ConvertToCanvasDistance(rebar.Diameter)).Build());
        }
        return shapes.AsReadOnly();
    }
    /// <summary>
    /// Hook for subclasses that place bars differently in a charred section; by default it draws
    /// them as in the uncharred case.
    /// </summary>
    protected virtual IEnumerable<Shape> GetLongitudinalReinforcementForCharred(double neutralAxis, double rotation, ICharredDistances charredDistances)
    {
        return GetLongitudinalReinforcement(neutralAxis, rotation);
    }

    /// <summary>
    /// Scales a length only, with no offset, so it suits diameters and depths but not positions.
    /// </summary>
    protected double ConvertToCanvasDistance(double value)
    {
        return value * GetScale();
    }

    protected Point RotatedXYCoordinateToCanvasPoint(double x, double y, double rotation)
    {
        var point = RotatedXYCoordinate(x, y, rotation);
        var xCanvas = XCoordinateToCanvasCoordinate(point.X);
        var yCanvas = YCoordinateToCanvasCoordinate(point.Y);
        return new Point(xCanvas, yCanvas);
    }

    /// <summary>
    /// Rotates counter-clockwise in figure units about the figure centre, with the angle given in
    /// degrees; e.g. a 400 by 400 figure, point (400, 200) and 90° give (200, 400).
    /// </summary>
    protected Point RotatedXYCoordinate(double x, double y, double rotation)
    {
        var angleInRadians = rotation * Math.PI / 180;
        var centerX = _figureWidth / 2;
        var centerY = _figureHeight / 2;
        var tempX = x - centerX;
        var tempY = y - centerY;
        var rotatedX = tempX * Math.Cos(angleInRadians) - tempY * Math.Sin(angleInRadians) + centerX;
        var rotatedY = tempX * Math.Sin(angleInRadians) + tempY * Math.Cos(angleInRadians) + centerY;
        return new Point(rotatedX, rotatedY);
    }

    /// <summary>
    /// Same rotation as above but about the canvas centre, so it expects coordinates already in
    /// canvas pixels.
    /// </summary>
    protected Point RotatedXYCoordinateAroundCanvasCenter(double x, double y, double rotation)
    {
        var angleInRadians = rotation * Math.PI / 180;
        var centerX = _canvasWidth / 2;
        var centerY = _canvasHeight / 2;
        var tempX = x - centerX;
        var tempY = y - centerY;
        var rotatedX = tempX * Math.Cos(angleInRadians) - tempY * Math.Sin(angleInRadians) + centerX;
        var rotatedY = tempX * Math.Sin(angleInRadians) + tempY * Math.Cos(angleInRadians) + centerY;
        return new Point(rotatedX, rotatedY);
    }

    internal Point XYCoordinateToCanvasPoint(double x, double y)
    {
        return new Point(XCoordinateToCanvasCoordinate(x), YCoordinateToCanvasCoordinate(y));
    }

    /// <summary>
    /// The figure's horizontal centre lands on the canvas centre; e.g. width 400, canvas width 800
    /// and scale 1.5 map x = 0 to -200 × 1.5 + 400 = 100.
    /// </summary>
    protected double XCoordinateToCanvasCoordinate(double x)
    {
        var scale = GetScale();
        var xCanvas = (x - _figureWidth / 2) * scale + _canvasWidth / 2;
        return xCanvas;
    }

    /// <summary>
    /// Flips the axis so figure y grows upward; e.g. height 400, canvas height 600 and scale 1 map
    /// y = 0 to 500 and y = 400 to 100. With a vertical fit, the given centre replaces half the
    /// figure height.
    /// </summary>
    protected double YCoordinateToCanvasCoordinate(double y)
    {
        var scale = GetScale();
        double center = _verticalFitCenter ?? _figureHeight / 2;
        var yCanvas = (center - y) * scale + _canvasHeight / 2;
        return yCanvas;
    }

    /// <summary>
    /// After this call both the scale and the vertical centring follow the given depth and centre,
    /// while horizontal centring still uses the figure width.
    /// </summary>
    internal void SetVerticalFit(double effectiveDepth, double center)
    {
        _verticalFitDepth = effectiveDepth;
        _verticalFitCenter = center;
    }

    /// <summary>
    /// Recomputed on every call from the cached canvas size, the margins and the optional fit
    /// depth.
    /// </summary>
    private double GetScale()
    {
        if (_verticalFitDepth != null)
        {
            // E.g. canvas height 600 with margin 0.3 leaves 420 px; a depth of 420 then gives a
            // scale of 1.
            var yScale = (_canvasHeight - _canvasHeight * _verticalFitMargin) / _verticalFitDepth.Value;
            // Only NaN throws, as from zero divided by zero; a zero depth with a positive height
            // gives infinity, which is returned.
            if (double.IsNaN(yScale)) throw new Exception("Unknown y scale");
            return yScale;
        }
        // Both axes share one scale so the figure is not distorted; e.g. canvas 800 × 600 and
        // figure 400 × 300 with margin 0.33 leave 402 px, giving 1.34 and 1.005, and the smaller,
        // 1.005, is used.
        var size = Math.Min(_canvasWidth, _canvasHeight);
        var yScaleTemp = (size - size * _margin) / _figureHeight;
        var xScale = (size - size * _margin) / _figureWidth;
        if (double.IsNaN(xScale) && double.IsNaN(yScaleTemp)) throw new Exception("Unknown x and y scale");
        if (double.IsNaN(xScale)) throw new Exception("Unknown x scale");
        if (double.IsNaN(yScaleTemp)) throw new Exception("Unknown y scale");
        var scale = Math.Min(xScale, yScaleTemp);
        return scale;
    }

    /// <summary>
    /// The temperature points are treated as a square grid: their count's square root is taken as
    /// the number of cells along each side.
    /// </summary>
    private void GetConcreteHeatMap(List<HeatMapConcreteTemperaturesDrawModel> concreteTemperatures, bool showToolTip)
    {
        var colorMap = new ColorHeatMap();
        const double maxTemperature = 800;
        var amountPoints = Math.Sqrt(concreteTemperatures.Count);
        // E.g. 400 points give 20 per side, and a figure 400 units wide at scale 1 gives cells 20
        // px across; Ceiling rounds up so neighbouring cells overlap slightly instead of leaving
        // gaps.
        var rectHeight = Math.Ceiling(ConvertToCanvasDistance(_figureWidth) / amountPoints);
        var rectWidth = Math.Ceiling(ConvertToCanvasDistance(_figureHeight) / amountPoints);
        foreach (var point in concreteTemperatures)
        {
            var rect = new System.Windows.Shapes.Rectangle();
            rect.Width = rectHeight;
            rect.Height = rectWidth;
            if (showToolTip)
            {
                rect.ToolTip = point.Theta.ToString("n0") + "°C";
                ToolTipService.SetInitialShowDelay(rect, 1);
                // Tooltips open after 1 ms and remain for 3,600,000 ms, one hour.
                ToolTipService.SetShowDuration(rect, 3600000);
            }
            // The colour comes from the cell temperature against a fixed upper value of 800.
            rect.Fill = new SolidColorBrush(colorMap.GetColorForValue(point.Theta, maxTemperature));
            rect.StrokeThickness = 0;
            // Each cell is centred on its point, whose coordinates are used directly as figure
            // coordinates with y upward.
            var left = XCoordinateToCanvasCoordinate(point.XCoordinate) - rectHeight / 2;
            var top = YCoordinateToCanvasCoordinate(point.YCoordinate) - rectWidth / 2;
            Canvas.SetTop(rect, top);
            Canvas.SetLeft(rect, left);
            _canvas.Children.Add(rect);
        }
    }

    /// <summary>
    /// Each model is only constructed with the canvas; no reference to it is kept.
    /// </summary>
    private void GetRebarTemperaturesText(List<HeatMapLongitudinalReinforcementDrawModel> rebarTemperatures)
    {
        foreach (var rebar in rebarTemperatures)
        {
            // These coordinates are offset by half the figure size, so they are taken relative to
            // the section centre; the label is bottom-aligned at the top of the bar, i.e. y plus
            // half its diameter.
            new MeasurementsTextModel(_canvas,
                                      XCoordinateToCanvasCoordinate(rebar.XCoordinate + _figureWidth / 2),
                                      YCoordinateToCanvasCoordinate(rebar.YCoordinate + _figureHeight / 2 + (rebar.Diameter / 2)),
                                      HorizontalAlignment.Center,
                                      VerticalAlignment.Bottom,
                                      rebar.Theta.ToString("n0") + "°C",
                                      14);
        }
    }


    /// <summary>
    /// Both dashed axes pass through the figure centre and span only the figure box; Z is vertical,
    /// Y horizontal.
    /// </summary>
    private void AddAxies()
    {
        var xAxisX = XCoordinateToCanvasCoordinate(_figureWidth / 2);
        var xAxisY = YCoordinateToCanvasCoordinate(_figureHeight / 2);
        var yAxisL = XCoordinateToCanvasCoordinate(0);
        var yAxisR = XCoordinateToCanvasCoordinate(_figureWidth);
        var yAxisT = YCoordinateToCanvasCoordinate(0);
        var yAxisB = YCoordinateToCanvasCoordinate(_figureHeight);
        var lineZ = new System.Windows.Shapes.Line { X1 = xAxisX, X2 = xAxisX, Y1 = yAxisT, Y2 = yAxisB };
        var lineY = new System.Windows.Shapes.Line { Y1 = xAxisY, Y2 = xAxisY, X1 = yAxisL, X2 = yAxisR };
        SetLineDesign(lineZ);
        SetLineDesign(lineY);
        // Figure y = H maps to the top end of the line, so the bottom-aligned label sits above it
        // and the top-aligned one below the lower end; the Y labels are aligned away from the line
        // ends in the same way.
        var textZT = new MeasurementsTextModel(_canvas,
                                               lineZ.X2,
                                               lineZ.Y2,
                                               HorizontalAlignment.Center,
                                               VerticalAlignment.Bottom,
                                               "Z", 14);
        var textZB = new MeasurementsTextModel(_canvas,
                                               lineZ.X1,
                                               lineZ.Y1,
                                               HorizontalAlignment.Center,
                                               VerticalAlignment.Top,
                                               "Z", 14);
        var textYR = new MeasurementsTextModel(_canvas,
                                               lineY.X2,
                                               lineY.Y2,
                                               HorizontalAlignment.Left,
                                               VerticalAlignment.Center,
                                               "Y", 14);
        var textYL = new MeasurementsTextModel(_canvas,
                                               lineY.X1,
                                               lineY.Y1,
                                               HorizontalAlignment.Right,
                                               VerticalAlignment.Center,
                                               "Y", 14);
        _canvas.Children.Add(lineZ);
        _canvas.Children.Add(lineY);
    }

    private void SetLineDesign(System.Windows.Shapes.Line line)
    {
        line.StrokeThickness = 1;
        // The dash pattern is 4 units on and 2 off, in multiples of the stroke thickness.
        line.StrokeDashArray = new DoubleCollection { 4, 2 };
        line.Stroke = Brushes.Black;
        line.Fill = Brushes.Black;
    }
}
