/*
 * Draws the side view of a tapered timber section as a quadrilateral on a canvas, optionally with
 * height dimensions at both ends. The sections at parameters 0 and 1 each get their own section
 * drawer. DrawSection builds one CanvasDrawingHelpers with an x range of 0..1 and a y range of 0
 * to the larger height. It passes these helpers to both drawers and uses the drawers' extreme Z
 * values at x = ±0.5 as the corners. DrawSection must run before GetLines or DrawMeasurement,
 * because only DrawSection assigns the shared helpers.
 */
using BelveZa.Timber.DesktopUI.Library.Drawings;
using BelveZa.Timber.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Enums;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.DesktopUI.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.TimberSection;
using System.Windows.Controls;
using System.Windows.Media;
using MaterialType = BelveZa.Timber.Library.Enums.MaterialType;

namespace BelveZa.Timber.DesktopUI.Library.Models;

internal class TimberSectionSideDrawing
{
    public TimberSectionSideDrawing(ITimberTaperedSection timberSection, Canvas canvas, DrawSectionSettings drawSectionSettings, MaterialType materialType)
    {
        TimberSection = timberSection;
        Canvas = canvas;
        DrawSectionSettings = drawSectionSettings;
        MaterialType = materialType;

        StartSection = timberSection.GetSection(0);
        EndSection = timberSection.GetSection(1);

        StartSectionDrawer = TimberSectionDrawing.GetTimberSectionDrawing(StartSection, canvas, drawSectionSettings, materialType);
        EndSectionDrawer = TimberSectionDrawing.GetTimberSectionDrawing(EndSection, canvas, drawSectionSettings, materialType);
    }

    #region props

    /// <summary>
    /// This is the fraction of each canvas dimension left empty on each side; 0.15 leaves 70% of
    /// the width and height for drawing.
    /// </summary>
    private protected double _margin = 0.15;

    private protected ITimberTaperedSection TimberSection { get; }
    private protected Canvas Canvas { get; }
    private protected DrawSectionSettings DrawSectionSettings { get; }
    private protected MaterialType MaterialType { get; }
    /// <summary>
    /// This field is null until DrawSection assigns it; GetLines and DrawMeasurement read it
    /// without checking.
    /// </summary>
    private protected CanvasDrawingHelpers _canvasDrawingHelpers;
    /// <summary>
    /// First section
    /// </summary>
    public ITimberSection StartSection { get; }
    /// <summary>
    /// Last section
    /// </summary>
    public ITimberSection EndSection { get; }
    protected TimberSectionDrawing StartSectionDrawer { get; }
    protected TimberSectionDrawing EndSectionDrawer { get; }
    #endregion
    #region drawing

    public void DrawSection()
    {
        // The helpers are rebuilt on every draw, so the scale follows the canvas's current
        // ActualWidth and ActualHeight.
        _canvasDrawingHelpers = GetCanvasDrawingHelpers();

        // Clearing first stops earlier drawings from stacking up on repeated calls.
        Canvas.Children.Clear();

        var lines = GetLines();

        var shape = new TimberSectionShape([new SectionDrawingShape(lines)], DrawSectionSettings);
        Canvas.Children.Add(shape);

        if (DrawSectionSettings.ShowMeasurements)
        {
            DrawMeasurement();
        }
    }

    protected void DrawMeasurement()
    {
        // This offset pushes the dimension lines outside the section edges; a 400-wide canvas
        // gives 18 units.
        double additionalMargin = Canvas.ActualWidth * 0.045;

        double leftSectionX = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-0.5);
        double rightSectionX = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(0.5);

        // Max and Min throw InvalidOperationException if a drawer returns no lines.
        double leftSectionMaxY = StartSectionDrawer.GetLines(StartSection).Max(item => item.MaxZ());
        double leftSectionMinY = StartSectionDrawer.GetLines(StartSection).Min(item => item.MinZ());
        double rightSectionMaxY = EndSectionDrawer.GetLines(EndSection).Max(item => item.MaxZ());
        double rightSectionMinY = EndSectionDrawer.GetLines(EndSection).Min(item => item.MinZ());

        // One vertical dimension line sits left of the start edge and one right of the end edge,
        // each spanning that section's Z extent.
        Canvas.Children.Add(new MeasurementsDrawing(new BelveZa.Timber.Library.Models.Coordinate(leftSectionX - additionalMargin, leftSectionMaxY), new BelveZa.Timber.Library.Models.Coordinate(leftSectionX - additionalMargin, leftSectionMinY)));
        Canvas.Children.Add(new MeasurementsDrawing(new BelveZa.Timber.Library.Models.Coordinate(rightSectionX + additionalMargin, rightSectionMaxY), new BelveZa.Timber.Library.Models.Coordinate(rightSectionX + additionalMargin, rightSectionMinY)));

        var heightTextStart = new MeasurementsTextModel(Canvas, leftSectionX - additionalMargin,
                           leftSectionMinY / 2 + leftSectionMaxY / 2,
                           TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom,
                           DrawSectionSettings.GeometryConverter.GetDisplayString(StartSection.GetHeight(), true, null, true));
        // A RenderTransform centre is in the text block's own coordinates, so subtracting Position
        // turns the line's midpoint into local coordinates; -90 degrees makes the label run along
        // the vertical line.
        heightTextStart.textBlock.RenderTransform = new RotateTransform(-90, leftSectionX - additionalMargin - heightTextStart.Position.x, leftSectionMinY / 2 + leftSectionMaxY / 2 - heightTextStart.Position.y);

        var heightTextEnd = new MeasurementsTextModel(Canvas, rightSectionX + additionalMargin,
                           rightSectionMinY / 2 + rightSectionMaxY / 2,
                           TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top,
                           DrawSectionSettings.GeometryConverter.GetDisplayString(EndSection.GetHeight(), true, null, true));
        heightTextEnd.textBlock.RenderTransform = new RotateTransform(-90, rightSectionX + additionalMargin - heightTextEnd.Position.x, rightSectionMinY / 2 + rightSectionMaxY / 2 - heightTextEnd.Position.y);
    }

    protected List<Line> GetLines()
    {
        // Both drawers get the same helpers, so the Z values they return share the scale and
        // origin of the outline's x positions.
        StartSectionDrawer.SetCanvasDrawingHelpers(_canvasDrawingHelpers);
        EndSectionDrawer.SetCanvasDrawingHelpers(_canvasDrawingHelpers);

        // Model x = 0 is the canvas centre, so ±0.5 places the two ends symmetrically, one unit
        // apart, which matches the x range of 1.
        double leftSectionX = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-0.5);
        double rightSectionX = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(0.5);

        var topLeft = new Coordinate(leftSectionX, StartSectionDrawer.GetLines(StartSection).Max(item => item.MaxZ()));
        var bottomLeft = new Coordinate(leftSectionX, StartSectionDrawer.GetLines(StartSection).Min(item => item.MinZ()));
        var bottomRight = new Coordinate(rightSectionX, EndSectionDrawer.GetLines(EndSection).Min(item => item.MinZ()));
        var topRight = new Coordinate(rightSectionX, EndSectionDrawer.GetLines(EndSection).Max(item => item.MaxZ()));

        // The corners are visited in order (top-left, bottom-left, bottom-right, top-right, then
        // back to the start), so the four segments form one closed outline.
        List<Line> lines =
        [
                    new StraightLine(topLeft, bottomLeft),
                    new StraightLine(bottomLeft, bottomRight),
                    new StraightLine(bottomRight, topRight),
                    new StraightLine(topRight, topLeft),
        ];

        return lines;
    }

    #endregion

    #region helpers

    internal CanvasDrawingHelpers GetCanvasDrawingHelpers()
    {
        double xMax = 1;
        // Using the larger end height makes the taller end fit. With heights 0.3 and 0.5 the y
        // range is 0.5, and getScale then takes the smaller of the width-based and height-based
        // scales.
        double yMax = Math.Max(StartSection.GetHeight(), EndSection.GetHeight());

        return new CanvasDrawingHelpers(Canvas, _margin, 0, xMax, 0, yMax);
    }
    #endregion
}
