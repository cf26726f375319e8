/*
 * Draws steel cross-sections on a WPF Canvas. The single-section path converts every line of the
 * section's shape and sub-shapes from section coordinates (y across, z up) into canvas coordinates
 * through one CanvasDrawingHelpers instance. It adds a SteelSectionDrawing per shape, then
 * overlays axis, shear centre, stress points and type-specific dimensions as the settings ask. A
 * second overload draws a side view between a start and an end section, with top and bottom
 * outlines and an inner hole built from internal lines. Every GetDrawing overload clears the
 * canvas first, so it holds only the latest drawing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.Drawings;
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Services;

public partial class DrawingServices
{
    /// <summary>
    /// The margin the section drawing leaves around the section.
    /// </summary>
    public const double SectionMargin = 0.155;

    /// <summary>
    /// Reads the section's stress points, then delegates with the section's own shape. The read is
    /// wrapped in try/catch so a section whose StressPoints getter throws still draws; the list
    /// then stays empty and the stress point overlay is skipped.
    /// </summary>
    public void GetDrawing(Canvas canvas, ISection steelSection, SteelDrawSectionSettings drawSettings)
    {
        List<StressPoint> stressPoints = [];
        try
        {
            stressPoints = steelSection.StressPoints;
        }
        catch (Exception)
        {
            // ignored
        }

        GetDrawing(canvas, steelSection.Shape, steelSection, stressPoints, drawSettings);
    }

    /// <summary>
    /// The outline drawn and scaled is sectionShape, which need not be steelSection.Shape;
    /// steelSection is used only for the shear centre and to pick the measurement routine by its
    /// runtime type.
    /// </summary>
    public void GetDrawing(Canvas canvas, Shape sectionShape, ISection steelSection, List<StressPoint> stressPoints,
        SteelDrawSectionSettings drawSettings)
    {
        List<Shape> shapes = [];
        // The parent shape is drawn only when it has lines of its own. It is added before its
        // sub-shapes, and later canvas children paint over earlier ones, so white hole sub-shapes
        // cover the filled area beneath them.
        if (sectionShape.Lines.Count() > 0)
        {
            shapes.Add(sectionShape);
        }

        shapes.AddRange(sectionShape.SubShapes);

        // Extents come from sectionShape alone. The same helpers instance converts every point
        // below, so shapes and overlays share one scale and offset.
        double MaxCoordinate = sectionShape.MaxY();
        double MinCoordinate = sectionShape.MinY();
        double MaxCoordinate2 = sectionShape.MaxZ();
        double MinCoordinate2 = sectionShape.MinZ();

        // SectionMargin is the margin handed to the helpers; the side view uses its own value.
        double dist = SectionMargin;

        CanvasDrawingHelpers CanvasDrawingHelpers = new CanvasDrawingHelpers(canvas, dist, MinCoordinate, MaxCoordinate, MinCoordinate2, MaxCoordinate2);

        // Cleared after the helpers are built but before any child is added, so nothing from a
        // previous drawing remains.
        canvas.Children.Clear();

        foreach (var shape in shapes)
        {
            List<Line> lines = [];
            foreach (var line in shape.Lines)
            {
                // Section y is horizontal on screen and goes through the X converter; section z is
                // vertical and goes through the Y converter.
                var start_y = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(line.Start.y);
                var end_y = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(line.End.y);
                var start_z = CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(line.Start.z);
                var end_z = CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(line.End.z);
                // Only StraightLine, PositiveArc and NegativeArc are converted; a line of any
                // other type is left out of the drawn shape. Each copy keeps its LineType.
                if (line is StraightLine StraightLine)
                {
                    lines.Add(new StraightLine(new(start_y, start_z), new(end_y, end_z), StraightLine.LineType));
                }
                else if (line is PositiveArc PositiveArc)
                {
                    // A radius is a length, not a position, so it is converted as the canvas
                    // distance between -R/2 and +R/2. This keeps only the horizontal scale,
                    // whatever offset the conversion applies. Example: R = 0.02 gives the canvas
                    // span of section y from -0.01 to 0.01.
                    var apex = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(-PositiveArc.Radius / 2);
                    var Radius = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(PositiveArc.Radius / 2) - apex;
                    lines.Add(new PositiveArc(new(start_y, start_z), new(end_y, end_z), Radius, PositiveArc.LineType));
                }
                else if (line is NegativeArc NegativeArc)
                {
                    // Same radius conversion as for the positive arc; only the arc class differs.
                    var apex = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(-NegativeArc.Radius / 2);
                    var Radius = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(NegativeArc.Radius / 2) - apex;
                    lines.Add(new NegativeArc(new(start_y, start_z), new(end_y, end_z), Radius, NegativeArc.LineType));
                }
            }

            // The drawing receives canvas-space geometry in a new Shape that keeps the original
            // ShapeType.
            SteelSectionDrawing steelSectionDrawing = new(new Shape(lines, shape.Type));
            // Filled shapes take their styling from the settings; holes get a white fill so they
            // mask the filled shape drawn before them; other types keep the drawing's own
            // defaults.
            if (shape.Type == ShapeType.Filled)
            {
                steelSectionDrawing.Default(drawSettings);
            }
            else if (shape.Type == ShapeType.Hole)
            {
                steelSectionDrawing.Fill = Brushes.White;
            }

            canvas.Children.Add(steelSectionDrawing);
        }

        #region Measurements

        // Overlays are added after all shapes, so they paint on top of the section.
        if (drawSettings.ShowAxis == true)
        {
            DrawAxis(canvas, sectionShape, CanvasDrawingHelpers);
        }

        // The shear centre marker is skipped when the section has none, even if the setting is on.
        if (drawSettings.ShowShearCenter == true && steelSection.ShearCenter != null)
        {
            var ShearCenter_y = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(steelSection.ShearCenter.y);
            var ShearCenter_z = CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(steelSection.ShearCenter.z);
            ShearCenterDrawing ShearCenterDrawing = new(ShearCenter_y, ShearCenter_z);
            canvas.Children.Add(ShearCenterDrawing);
        }
        

        // The null check covers callers of this overload; the first overload always passes a list.
        if (drawSettings.ShowStressPoints == true && stressPoints != null && stressPoints.Any())
        {
            foreach (var stressPoint in stressPoints)
            {
                // Stress points expose Y and Z, converted on the same horizontal and vertical
                // converters as the outline.
                var y = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(stressPoint.Y);
                var z = CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(stressPoint.Z);
                StressPointDrawing StressPointDrawing = new(y, z, stressPoint);
                canvas.Children.Add(StressPointDrawing);
            }
        }

        // Dimensions are chosen by the section's runtime type in an if-else chain, so the first
        // matching branch wins; a type matching none gets no dimensions.
        if (drawSettings.ShowMeasurements == true)
        {
            if (steelSection is ParallelFlangeISection ParallelFlangeISection)
            {
                ParallelFlangeISectionMeasurements(canvas, ParallelFlangeISection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is WeldedISection WeldedISection)
            {
                WeldedISectionMeasurements(canvas, WeldedISection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is TaperedFlangeISection TaperedFlangeISection)
            {
                TaperedFlangeISectionMeasurements(canvas, TaperedFlangeISection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HotRolledParallelFlangeChannel HotRolledParallelFlangeChannel)
            {
                HotRolledParallelFlangeChannelMeasurements(canvas, HotRolledParallelFlangeChannel, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is ColdFormedParallelFlangeChannel ColdFormedParallelFlangeChannel)
            {
                ColdFormedParallelFlangeChannelMeasurements(canvas, ColdFormedParallelFlangeChannel, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is WeldedChannel WeldedChannel)
            {
                WeldedChannelMeasurements(canvas, WeldedChannel, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is TaperedFlangeChannel TaperedFlangeChannel)
            {
                TaperedFlangeChannelMeasurements(canvas, TaperedFlangeChannel, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HotRolledEqualLegAngle HotRolledEqualLegAngle)
            {
                HotRolledEqualLegAngleMeasurements(canvas, HotRolledEqualLegAngle, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HotRolledRectangularHollowSection HotRolledRectangularHollowSection)
            {
                HotRolledRectangularHollowSectionMeasurements(canvas, HotRolledRectangularHollowSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is ColdFormedRectangularHollowSection ColdFormedRectangularHollowSection)
            {
                ColdFormedRectangularHollowSectionMeasurements(canvas, ColdFormedRectangularHollowSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is WeldedRectangularHollowSection WeldedRectangularHollowSection)
            {
                WeldedRectangularHollowSectionMeasurements(canvas, WeldedRectangularHollowSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HotRolledSquareHollowSection HotRolledSquareHollowSection)
            {
                HotRolledSquareHollowSectionMeasurements(canvas, HotRolledSquareHollowSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is ColdFormedSquareHollowSection ColdFormedSquareHollowSection)
            {
                ColdFormedSquareHollowSectionMeasurements(canvas, ColdFormedSquareHollowSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is WeldedSquareHollowSection WeldedSquareHollowSection)
            {
                WeldedSquareHollowSectionMeasurements(canvas, WeldedSquareHollowSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HotRolledCircularHollowSection HotRolledCircularHollowSection)
            {
                HotRolledCircularHollowSectionMeasurements(canvas, HotRolledCircularHollowSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is FlatBar FlatBar)
            {
                FlatBarMeasurements(canvas, FlatBar, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is RoundBar RoundBar)
            {
                RoundBarMeasurements(canvas, RoundBar, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HSQSection HSQSection)
            {
                HSQMeasurements(canvas, HSQSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HSQHSection HSQHSection)
            {
                HSQHMeasurements(canvas, HSQHSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is WeldedSinglySymmetricISection WeldedSinglySymmetricISection)
            {
                WeldedSinglySymmetricISectionMeasurements(canvas, WeldedSinglySymmetricISection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is HotRolledAngle HotRolledAngle)
            {
                HotRolledAngleMeasurements(canvas, HotRolledAngle, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is ColdFormedAngle ColdFormedAngle)
            {
                ColdFormedAngleMeasurements(canvas, ColdFormedAngle, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is WeldedAngle WeldedAngle)
            {
                WeldedAngleMeasurements(canvas, WeldedAngle, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is TaperedTSection TaperedTSection)
            {
                TaperedTSectionMeasurements(canvas, TaperedTSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is WeldedTSection WeldedTSection)
            {
                WeldedTSectionMeasurements(canvas, WeldedTSection, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is DoubleWeldedAngle DoubleWeldedAngle)
            {
                DoubleWeldedAngleMeasurements(canvas, DoubleWeldedAngle, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is DoubleWeldedChannel DoubleWeldedChannel)
            {
                DoubleWeldedChannelMeasurements(canvas, DoubleWeldedChannel, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is DoubleHotRolledParallelFlangeChannel DoubleHotRolledParallelFlangeChannel)
            {
                DoubleHotRolledParallelFlangeChannelMeasurements(canvas, DoubleHotRolledParallelFlangeChannel, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is DoubleTaperedFlangeChannel DoubleTaperedFlangeChannel)
            {
                DoubleTaperedFlangeChannelMeasurements(canvas, DoubleTaperedFlangeChannel, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is DoubleHotRolledAngle DoubleHotRolledAngle)
            {
                DoubleHotRolledAngleMeasurements(canvas, DoubleHotRolledAngle, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
            else if (steelSection is DoubleHotRolledEqualLegAngle DoubleHotRolledEqualLegAngle)
            {
                DoubleHotRolledEqualLegAngleMeasurements(canvas, DoubleHotRolledEqualLegAngle, sectionShape, drawSettings, CanvasDrawingHelpers);
            }
        }

        #endregion
    }

    /// <summary>
    /// Side view of a member whose section changes along its length. The start section sits at
    /// horizontal -0.5 and the end section at 0.5; the vertical range is fitted to both sections'
    /// depths.
    /// </summary>
    public void GetDrawing(Canvas canvas, ISection startSteelSection, ISection endSteelSection, SteelDrawSectionSettings drawSettings)
    {
        // The depth range is kept symmetric about z = 0, so the flanges and the dimension lines
        // stay centred on the centroid as before while the deepest end still fits.
        double MaxCoordinate = Math.Max(Math.Max(startSteelSection.Shape.MaxZ(), endSteelSection.Shape.MaxZ()), -Math.Min(startSteelSection.Shape.MinZ(), endSteelSection.Shape.MinZ()));
        // Example: start spans z from -0.15 to 0.15, end from -0.25 to 0.20. The larger of 0.20
        // and 0.25 is 0.25, so the range is -0.25 to 0.25.
        double MinCoordinate = -MaxCoordinate;


        // These are fixed horizontal positions, not section coordinates: the two ends and the
        // midpoint where the flange thickness dimensions go.
        var XCoordinate = 0.5;
        var XCoordinate2 = -0.5;
        var YCoordinate = 0.0;
        double dist = 0.18;

        // The margin here is 0.18 rather than SectionMargin.
        CanvasDrawingHelpers CanvasDrawingHelpers = new CanvasDrawingHelpers(canvas, dist, MinCoordinate, MaxCoordinate, XCoordinate2, XCoordinate);

        canvas.Children.Clear();

        // The sub-shape with the highest top is taken as the top flange at each end; the one with
        // the lowest bottom, below, as the bottom flange. Each section needs sub-shapes, since
        // MaxBy and MinBy return null for an empty sequence.
        var Top1 = startSteelSection.Shape.SubShapes.MaxBy(x => x.MaxZ());
        var Top2 = endSteelSection.Shape.SubShapes.MaxBy(x => x.MaxZ());
        // GetSideShape joins the matching start and end sub-shapes into one side outline.
        canvas.Children.Add(GetSideShape(canvas, Top1, Top2, CanvasDrawingHelpers, drawSettings, ShapeType.Filled));

        var Bot1 = startSteelSection.Shape.SubShapes.MinBy(x => x.MinZ());
        var Bot2 = endSteelSection.Shape.SubShapes.MinBy(x => x.MinZ());
        canvas.Children.Add(GetSideShape(canvas, Bot1, Bot2, CanvasDrawingHelpers, drawSettings, ShapeType.Filled));

        // Top gathers the start section's internal lines from both flanges and Bot the end
        // section's; drawn last as a hole, they form the inner region between the flanges.
        var Top = new Shape(new List<Line>(Top1.Lines.Concat(Bot1.Lines).Where(x => x.LineType == LineType.Internal)), ShapeType.Filled);
        var Bot = new Shape(new List<Line>(Top2.Lines.Concat(Bot2.Lines).Where(x => x.LineType == LineType.Internal)), ShapeType.Filled);
        canvas.Children.Add(GetSideShape(canvas, Top, Bot, CanvasDrawingHelpers, drawSettings, ShapeType.Hole));

        #region Measurements
        if (drawSettings.ShowMeasurements == true)
        {
            // Canvas x positions of the start end, the end end and the midpoint.
            var start_y = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(XCoordinate2);
            var end_y = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(XCoordinate);
            var ShearCenter_y = CanvasDrawingHelpers.XCoordinateToCanvasCoordinate(YCoordinate);

            // The start depth line runs from the lowest point of the bottom flange to the highest
            // point of the top flange; its label shows startSteelSection.Depth, not this measured
            // span.
            canvas.Children.Add(new MeasurementsDrawing(new(start_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Bot1.MinZ())), new(start_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top1.MaxZ()))));
            MeasurementsTextModel MeasurementsTextModel = new(canvas, start_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top1.MaxZ() / 2 + Bot1.MinZ() / 2), TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom,
                drawSettings.GeometryConverter.GetDisplayString(startSteelSection.Depth, false, null, true));
            // Rotating -90 degrees makes the label run along the vertical dimension line.
            // RotateTransform takes its centre in the text block's own coordinates, so the block's
            // position is subtracted to pivot about the line's midpoint.
            MeasurementsTextModel.textBlock.RenderTransform = new RotateTransform(-90, start_y - MeasurementsTextModel.Position.y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top1.MaxZ() / 2 + Bot1.MinZ() / 2) - MeasurementsTextModel.Position.z);
            canvas.Children.Add(new MeasurementsDrawing(new(end_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Bot2.MinZ())), new(end_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top2.MaxZ()))));
            // The end label uses Top alignment where the start used Bottom.
            MeasurementsTextModel MeasurementsTextModel2 = new(canvas, end_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top2.MaxZ() / 2 + Bot2.MinZ() / 2), TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top,
                drawSettings.GeometryConverter.GetDisplayString(endSteelSection.Depth, false, null, true));
            MeasurementsTextModel2.textBlock.RenderTransform = new RotateTransform(-90, end_y - MeasurementsTextModel2.Position.y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top2.MaxZ() / 2 + Bot2.MinZ() / 2) - MeasurementsTextModel2.Position.z);

            // At mid-length the top flange edges are averaged between the two ends; the label
            // shows the start top flange thickness.
            canvas.Children.Add(new MeasurementsDrawing(new(ShearCenter_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top1.MinZ() / 2 + Top2.MinZ() / 2)), new(ShearCenter_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top1.MaxZ() / 2 + Top2.MaxZ() / 2))));
            // The label is placed 7 canvas units from the averaged flange point, toward smaller
            // canvas y, which in WPF is upward.
            MeasurementsTextModel MeasurementsTextModel3 = new(canvas, ShearCenter_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Top1.MaxZ() / 2 + Top2.MinZ() / 2) - 7, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom,
            drawSettings.GeometryConverter.GetDisplayString(Top1.MaxZ() - Top1.MinZ(), false, null, true));

            // Same for the bottom flange, with the label offset by 7 the other way and showing the
            // start bottom flange thickness.
            canvas.Children.Add(new MeasurementsDrawing(new(ShearCenter_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Bot1.MinZ() / 2 + Bot2.MinZ() / 2)), new(ShearCenter_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Bot1.MaxZ() / 2 + Bot2.MaxZ() / 2))));
            MeasurementsTextModel MeasurementsTextModel4 = new(canvas, ShearCenter_y, CanvasDrawingHelpers.YCoordinateToCanvasCoordinate(Bot1.MaxZ() / 2 + Bot2.MinZ() / 2) + 7, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top,
                drawSettings.GeometryConverter.GetDisplayString(Bot1.MaxZ() - Bot1.MinZ(), false, null, true));
        }
        #endregion
    }
}
