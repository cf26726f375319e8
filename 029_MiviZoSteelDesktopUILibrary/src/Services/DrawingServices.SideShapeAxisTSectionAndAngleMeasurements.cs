/*
 * Builds the canvas visuals for steel section drawings: a filled side-view outline, labelled Y/Z
 * axes, and dimension lines with text for welded and tapered T sections and for welded and
 * cold-formed angles. Every point goes through CanvasDrawingHelpers. A model y value uses
 * XCoordinateToCanvasCoordinate and a model z value uses YCoordinateToCanvasCoordinate, so the
 * section's y runs across the canvas and z runs up and down. Each measurement method first formats
 * depth and width and hands them to ISectionMeasurements for the overall dimensions. It then reads
 * points from the shape's Lines or SubShapes by fixed index, so it depends on the order in which
 * the section shape was built.
 */
using MiviZo.Steel.DesktopUI.Library.Drawings;
using MiviZo.Steel.DesktopUI.Library.Drawings.Axis;
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Services;

public partial class DrawingServices

{
    /// <summary>
    /// Returns a four-sided visual joining the Z extent of startShape to that of endShape. It is
    /// built but not added to the canvas here, so the caller places it.
    /// </summary>
    private SteelSectionDrawing GetSideShape(Canvas canvas, Shape startShape, Shape endShape,CanvasDrawingHelpers canvasDrawingHelpers,SteelDrawSectionSettings drawSettings,ShapeType shapeType)
    {
        // The fixed model values ±0.5 give the two parallel edges of the outline, one for the
        // start section and one for the end section.
        double upperY = 0.5d;
        double lowerY = -0.5d;
        List<Line> lines = new List<Line>();
        double drawYu = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(upperY);
        double drawYl = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(lowerY);
        // Z values are negated before conversion, so negating MaxZ gives the smaller number. For a
        // start shape spanning z -100 to 100, startMinZ converts -100 and startMaxZ converts 100.
        double startMinZ = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-startShape.MaxZ());
        double startMaxZ = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-startShape.MinZ());
        // For the end shape, endMinZ converts -MinZ and endMaxZ converts -MaxZ, the reverse of the
        // start pairing. This keeps the four edges below as one closed loop that does not cross
        // itself.
        double endMinZ = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-endShape.MinZ());
        double endMaxZ = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-endShape.MaxZ());
        // The four edges run in order: along the start edge, across to the end edge, along the end
        // edge, and back to the first corner. Each Coordinate takes the ±0.5-derived value first
        // and the converted Z value second.
        lines.Add(new StraightLine(new Coordinate(drawYu, startMinZ), new Coordinate(drawYu, startMaxZ), LineType.Internal));
        lines.Add(new StraightLine(new Coordinate(drawYu, startMaxZ), new Coordinate(drawYl, endMinZ), LineType.Internal));
        lines.Add(new StraightLine(new Coordinate(drawYl, endMinZ), new Coordinate(drawYl, endMaxZ), LineType.Internal));
        lines.Add(new StraightLine(new Coordinate(drawYl, endMaxZ), new Coordinate(drawYu, startMinZ), LineType.Internal));

        // The outline is always built as Filled. The caller's shapeType only picks the look:
        // Default styling for Filled, a white fill for Hole, and neither for any other value.
        var shape = new Shape(lines, ShapeType.Filled);
        var shapeVisual = new SteelSectionDrawing(shape);
        if(shapeType == ShapeType.Filled)
        {
            shapeVisual.Default(drawSettings);
        }
        else if(shapeType == ShapeType.Hole)
        {
            shapeVisual.Fill = Brushes.White;
        }

        return shapeVisual;
    }
    /// <summary>
    /// Draws the Y and Z axes through the model origin, spanning the section's Y and Z extents, and
    /// puts a letter at each axis end.
    /// </summary>
    private void DrawAxis(Canvas canvas, Shape sectionShape, CanvasDrawingHelpers canvasDrawingHelpers)
    {
        // AxiesDrawing takes the canvas origin, then the converted MaxY and MinY as horizontal
        // ends, then the converted MaxZ and MinZ as vertical ends.
        AxiesDrawing axies = new AxiesDrawing
            (
            canvasDrawingHelpers.XCoordinateToCanvasCoordinate(0),
            canvasDrawingHelpers.YCoordinateToCanvasCoordinate(0),
            canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY()),
            canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY()),
            canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()),
            canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ())
            );
        canvas.Children.Add(axies);

        // The text labels are not added to canvas.Children here. Each one receives the canvas
        // through its constructor. The label at MinZ is aligned Top and the one at MaxZ is aligned
        // Bottom, whatever the variable names say.
        MeasurementsTextModel measurementZmax = new MeasurementsTextModel(canvas,
            canvasDrawingHelpers.XCoordinateToCanvasCoordinate(0),
            canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ()),
            TextBlockHorizontalAligment.Center,
            TextBlockVerticalAligment.Top,
            "Z");
        MeasurementsTextModel measurementZmin = new MeasurementsTextModel(canvas,
            canvasDrawingHelpers.XCoordinateToCanvasCoordinate(0),
            canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()),
            TextBlockHorizontalAligment.Center,
            TextBlockVerticalAligment.Bottom,
            "Z");

        MeasurementsTextModel measurementYmax = new MeasurementsTextModel(canvas,
            canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY()),
            canvasDrawingHelpers.YCoordinateToCanvasCoordinate(0),
            TextBlockHorizontalAligment.Left,
            TextBlockVerticalAligment.Center,
            "Y");
        MeasurementsTextModel measurementYmin = new MeasurementsTextModel(canvas,
            canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY()),
            canvasDrawingHelpers.YCoordinateToCanvasCoordinate(0),
            TextBlockHorizontalAligment.Right,
            TextBlockVerticalAligment.Center,
            "Y");
        
    }
    /// <summary>
    /// Adds welded T dimensions on top of the overall ones. SubShapes[0] is labelled with
    /// FlangeThickness and SubShapes[1] with WebThickness. Each needs at least four lines in the
    /// order the indices below assume.
    /// </summary>
    private void WeldedTSectionMeasurements(Canvas canvas, WeldedTSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
    {
        string sectionHeight = drawSettings.GeometryConverter.GetDisplayString(section.Depth);
        string sectionWidth = drawSettings.GeometryConverter.GetDisplayString(section.Width);
        ISectionMeasurements(canvas, section, sectionShape, sectionHeight, sectionWidth, canvasDrawingHelpers);

        // The flange thickness dimension is vertical. It runs from the z of SubShapes[0].Lines[1]
        // to that of Lines[2], at a single x.
        double drawY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.z);
        // This x lies one sixth of the way from the start of Lines[2] toward the start of
        // Lines[3]. For example, with y values 100 and -100 it is 100 - 200/6 ≈ 66.7, so the line
        // sits near one end of the plate and not at its centre.
        double drawX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[2].Start.y-(sectionShape.SubShapes[0].Lines[2].Start.y- sectionShape.SubShapes[0].Lines[3].Start.y)/6);
        double drawY1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[2].Start.z);
        double drawX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[2].Start.y - (sectionShape.SubShapes[0].Lines[2].Start.y - sectionShape.SubShapes[0].Lines[3].Start.y)/6);

        MeasurementsDrawing measurementsDrawingTThickness = new MeasurementsDrawing(new Coordinate(drawX, drawY), new Coordinate(drawX1, drawY1));
        canvas.Children.Add(measurementsDrawingTThickness);

        string TThickness = drawSettings.GeometryConverter.GetDisplayString(section.FlangeThickness);
        MeasurementsTextModel textTThickness = new MeasurementsTextModel(canvas, drawX, drawY, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, TThickness);

        // The web thickness dimension is horizontal. Its z lies two thirds of the way from the
        // start of SubShapes[1].Lines[2] toward Lines[3], since dividing the gap by 1.5 takes 2/3
        // of it. It spans the y values of Lines[2] and Lines[1].
        double drawY2 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.z - (sectionShape.SubShapes[1].Lines[2].Start.z- sectionShape.SubShapes[1].Lines[3].Start.z)/1.5);
        double drawX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.y);
        double drawY3 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.z - (sectionShape.SubShapes[1].Lines[2].Start.z - sectionShape.SubShapes[1].Lines[3].Start.z)/1.5);
        double drawX3 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.y);

        MeasurementsDrawing measurementsDrawingWebThickness = new MeasurementsDrawing(new Coordinate(drawX2, drawY2), new Coordinate(drawX3, drawY3));
        canvas.Children.Add(measurementsDrawingWebThickness);

        string WebThickness = drawSettings.GeometryConverter.GetDisplayString(section.WebThickness);
        MeasurementsTextModel textWebThickness = new MeasurementsTextModel(canvas, drawX2, drawY2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, WebThickness);
    }
    /// <summary>
    /// The tapered T shape is read as one outline of at least 13 lines. The fixed indices 0 to 12
    /// pick its corners. Each radius or slope label is drawn only when its value is non-zero.
    /// </summary>
    private void TaperedTSectionMeasurements(Canvas canvas, TaperedTSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
    {
        string sectionHeight = drawSettings.GeometryConverter.GetDisplayString(section.Depth);
        string sectionWidth = drawSettings.GeometryConverter.GetDisplayString(section.Width);
        ISectionMeasurements(canvas, section, sectionShape, sectionHeight, sectionWidth, canvasDrawingHelpers);

        // The first dimension is horizontal at the height of the midpoint between the starts of
        // Lines[5] and Lines[6]. It runs from that midpoint's y to the midpoint y of Lines[9] and
        // Lines[10].
        double drawY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[5].Start.z + sectionShape.Lines[6].Start.z)/2);
        double drawX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[5].Start.y + sectionShape.Lines[6].Start.y)/2);
        double drawY1 = drawY;
        double drawX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[9].Start.y + sectionShape.Lines[10].Start.y)/2);

        MeasurementsDrawing measurementsDrawingT = new MeasurementsDrawing(new Coordinate(drawX, drawY), new Coordinate(drawX1, drawY1));
        canvas.Children.Add(measurementsDrawingT);

        // Despite the variable names, this horizontal dimension shows WebThickness, and the
        // vertical one below shows FlangeThickness.
        string TThickness = drawSettings.GeometryConverter.GetDisplayString(section.WebThickness);
        MeasurementsTextModel textT = new MeasurementsTextModel(canvas, drawX, drawY, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, TThickness);

        // The vertical dimension keeps the x of the Lines[3]/Lines[4] midpoint. It runs from that
        // midpoint's z to the z where Lines[0] starts.
        double drawY2 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[3].Start.z + sectionShape.Lines[4].Start.z) / 2);
        double drawX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[3].Start.y + sectionShape.Lines[4].Start.y) / 2);
        double drawY3 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[0].Start.z);
        double drawX3 = drawX2;

        MeasurementsDrawing measurementsDrawingTw = new MeasurementsDrawing(new Coordinate(drawX2, drawY2), new Coordinate(drawX3, drawY3));
        canvas.Children.Add(measurementsDrawingTw);

        string TwThickness = drawSettings.GeometryConverter.GetDisplayString(section.FlangeThickness);
        MeasurementsTextModel textTw = new MeasurementsTextModel(canvas, drawX2, drawY2, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, TwThickness);

        // A zero radius means there is no fillet, so no arrow or label is drawn. Negative values
        // still draw, because the test is for inequality.
        if(section.RootFilletRadius != 0)//root fillet
        {
            // The arrow tip is a third of the way from Lines[11] toward Lines[10] in z, and a
            // third of the way from Lines[10] toward Lines[11] in y.
            double drawY1001 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[11].Start.z - (sectionShape.Lines[11].Start.z - sectionShape.Lines[10].Start.z)/3);
            double drawX1001 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.y - (sectionShape.Lines[10].Start.y - sectionShape.Lines[11].Start.y)/3);

            // The offsets of 7 and 5 are in canvas units, added after conversion, so the leader
            // keeps the same size at any zoom. Here it points down-left, since canvas y grows
            // downward.
            MeasurementsArrowDrawing measurementsArrowDrawing = new MeasurementsArrowDrawing(drawX1001,drawY1001,drawX1001-7,drawY1001+7);
            canvas.Children.Add(measurementsArrowDrawing);

            string rootFilletRadius = drawSettings.GeometryConverter.GetDisplayString(section.RootFilletRadius);
            // The text starts 5 units along the leader and is right-aligned, so it ends at the
            // leader's tail.
            MeasurementsTextModel measurementsText = new MeasurementsTextModel(canvas,drawX1001-5,drawY1001+5,TextBlockHorizontalAligment.Right,TextBlockVerticalAligment.Top,rootFilletRadius);
        }

        if(section.FlangeToeRadius != 0)//flange toe
        {
            // Dividing by 1.3 puts the tip about 77% of the way from Lines[2] toward Lines[3] in
            // z. In y it is about 77% of the way from Lines[3] toward Lines[2].
            double drawY1002 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[2].Start.z - (sectionShape.Lines[2].Start.z - sectionShape.Lines[3].Start.z)/1.3);
            double drawX1002 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[3].Start.y - (sectionShape.Lines[3].Start.y - sectionShape.Lines[2].Start.y)/1.3);

            MeasurementsArrowDrawing measurementsArrowDrawing = new MeasurementsArrowDrawing(drawX1002, drawY1002, drawX1002 + 7, drawY1002 + 7);
            canvas.Children.Add(measurementsArrowDrawing);

            string flangeToeRadius = drawSettings.GeometryConverter.GetDisplayString(section.FlangeToeRadius);
            MeasurementsTextModel measurementsText = new MeasurementsTextModel(canvas, drawX1002 + 5, drawY1002 + 5, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Top, flangeToeRadius);
        }

        // This follows the same pattern as the flange toe, using Lines[6] and Lines[7], with a
        // down-right leader and left-aligned text.
        if(section.WebToeRadius != 0)//web toe
        {
            double drawY1003 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z - (sectionShape.Lines[6].Start.z - sectionShape.Lines[7].Start.z)/1.3);
            double drawX1003 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[7].Start.y - (sectionShape.Lines[7].Start.y - sectionShape.Lines[6].Start.y)/1.3);

            MeasurementsArrowDrawing measurementsArrowDrawing = new MeasurementsArrowDrawing(drawX1003, drawY1003, drawX1003 + 7, drawY1003 + 7);
            canvas.Children.Add(measurementsArrowDrawing);

            string webToeRadius = drawSettings.GeometryConverter.GetDisplayString(section.WebToeRadius);
            MeasurementsTextModel measurementsText = new MeasurementsTextModel(canvas, drawX1003 + 5, drawY1003 + 5, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Top, webToeRadius);
        }

        // The slope label sits at the midpoint of the starts of Lines[11] and Lines[12]. It is
        // shifted 2 units left and right-aligned, with no leader.
        if(section.FlangeSlope != 0)//flange slope
        {
            double drawY2001 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[11].Start.z + sectionShape.Lines[12].Start.z) / 2);
            double drawX2001 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[11].Start.y + sectionShape.Lines[12].Start.y) / 2);

            // Slopes use SlopeConverter and not GeometryConverter, so their display text is
            // formatted apart from lengths.
            string flangeSlope = drawSettings.SlopeConverter.GetDisplayString(section.FlangeSlope, true);
            MeasurementsTextModel text2001 = new MeasurementsTextModel(canvas, drawX2001 - 2, drawY2001, TextBlockHorizontalAligment.Right, TextBlockVerticalAligment.Top, flangeSlope);
        }

        // The web slope label uses the Lines[9]/Lines[10] midpoint. It is shifted 16 units left to
        // leave room for the rotated text.
        if(section.WebSlope != 0)//web slope
        {
            double drawY2002 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[9].Start.z + sectionShape.Lines[10].Start.z) / 2);
            double drawX2002 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[9].Start.y + sectionShape.Lines[10].Start.y) / 2);

            string webSlope = drawSettings.SlopeConverter.GetDisplayString(section.WebSlope, true);
            MeasurementsTextModel text2002 = new MeasurementsTextModel(canvas, drawX2002 - 16, drawY2002, TextBlockHorizontalAligment.Right, TextBlockVerticalAligment.Top, webSlope);
            // A RenderTransform centre is measured in the text block's own coordinates.
            // Subtracting the model's Position turns the canvas anchor point into that local
            // frame, so the -90° turn pivots on the anchor.
            text2002.textBlock.RenderTransform = new RotateTransform(-90,(drawX2002 - 16) -text2002.Position.y,drawY2002 - text2002.Position.z);
        }
    }
    /// <summary>
    /// Adds the thickness dimensions of each leg of a welded angle. SubShapes[0] is labelled
    /// VerticalFlangeThickness and SubShapes[1] is labelled HoizontalFlangeThickness.
    /// </summary>
    private void WeldedAngleMeasurements(Canvas canvas, WeldedAngle section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
    {
        string sectionHeight = drawSettings.GeometryConverter.GetDisplayString(section.Depth);
        string sectionWidth = drawSettings.GeometryConverter.GetDisplayString(section.Width);
        ISectionMeasurements(canvas, section, sectionShape, sectionHeight, sectionWidth, canvasDrawingHelpers);

        // The z is the sum of the two starts divided by 1.3, not a midpoint. For starts at z 100
        // and 0 it is 76.9, and for 100 and 80 it is about 138. The horizontal line spans the y
        // values of Lines[2] and Lines[1].
        double drawY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.SubShapes[0].Lines[2].Start.z+ sectionShape.SubShapes[0].Lines[3].Start.z)/1.3);
        double drawX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[2].Start.y);
        double drawY1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.SubShapes[0].Lines[2].Start.z + sectionShape.SubShapes[0].Lines[3].Start.z) / 1.3);
        double drawX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.y);

        MeasurementsDrawing measurementsDrawingVThickness = new MeasurementsDrawing(new Coordinate(drawX, drawY), new Coordinate(drawX1, drawY1));
        canvas.Children.Add(measurementsDrawingVThickness);

        string VThickness = drawSettings.GeometryConverter.GetDisplayString(section.VerticalFlangeThickness);
        MeasurementsTextModel textVThickness = new MeasurementsTextModel(canvas, drawX, drawY, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, VThickness);

        // The second dimension is vertical, from the z of SubShapes[1].Lines[1] to Lines[3]. It
        // sits at x = (Lines[2].y + Lines[1].y) / 1.5. For example, y values 60 and 0 give 40.
        double drawY2 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z);
        double drawX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.SubShapes[1].Lines[2].Start.y + sectionShape.SubShapes[1].Lines[1].Start.y)/1.5);
        double drawY3 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[3].Start.z);
        double drawX3 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.SubShapes[1].Lines[2].Start.y + sectionShape.SubShapes[1].Lines[1].Start.y) / 1.5);

        MeasurementsDrawing measurementsDrawingHThickness = new MeasurementsDrawing(new Coordinate(drawX2, drawY2), new Coordinate(drawX3, drawY3));
        canvas.Children.Add(measurementsDrawingHThickness);

        string hThickness = drawSettings.GeometryConverter.GetDisplayString(section.HoizontalFlangeThickness);
        MeasurementsTextModel textHThickness = new MeasurementsTextModel(canvas, drawX2, drawY2, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, hThickness);

    }
    /// <summary>
    /// A cold-formed angle has one thickness, so there is one dimension plus an optional inner
    /// corner radius. The points come from the single outline's Lines[3] to Lines[7].
    /// </summary>
    private void ColdFormedAngleMeasurements(Canvas canvas, ColdFormedAngle section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
    {
        string sectionHeight = drawSettings.GeometryConverter.GetDisplayString(section.Depth);
        string sectionWidth = drawSettings.GeometryConverter.GetDisplayString(section.Width);
        ISectionMeasurements(canvas, section, sectionShape, sectionHeight, sectionWidth, canvasDrawingHelpers);

        // The vertical thickness dimension runs from the z of Lines[5] to that of Lines[7]. It
        // sits at x = (Lines[5].y + Lines[4].y) / 1.5, and its label is centred below the starting
        // point.
        double drawY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.z);
        double drawX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[5].Start.y + sectionShape.Lines[4].Start.y)/1.5);
        double drawY1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[7].Start.z);
        double drawX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[5].Start.y + sectionShape.Lines[4].Start.y) / 1.5);

        MeasurementsDrawing measurementsDrawingThickness = new MeasurementsDrawing(new Coordinate(drawX, drawY), new Coordinate(drawX1, drawY1));
        canvas.Children.Add(measurementsDrawingThickness);

        string thickness = drawSettings.GeometryConverter.GetDisplayString(section.Thickness);
        MeasurementsTextModel textThickness = new MeasurementsTextModel(canvas, drawX, drawY, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, thickness);

        // A zero radius means a sharp inner corner, so no leader or label is drawn.
        if(section.InnerCornerRadius != 0)//innerCornerRadius
        {
            // The tip lies a third of the way from Lines[4] toward Lines[3] in z, and a third of
            // the way from Lines[3] toward Lines[4] in y.
            double drawY1001 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[4].Start.z - (sectionShape.Lines[4].Start.z - sectionShape.Lines[3].Start.z)/3);
            double drawX1001 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[3].Start.y - (sectionShape.Lines[3].Start.y  - sectionShape.Lines[4].Start.y)/3);

            // The leader goes up and right, since the -7 in canvas y moves up the screen. Its text
            // sits 5 units along it, left-aligned and bottom-aligned so it clears the tip.
            MeasurementsArrowDrawing measurementsArrowDrawing = new MeasurementsArrowDrawing(drawX1001, drawY1001, drawX1001 + 7, drawY1001 - 7);
            canvas.Children.Add(measurementsArrowDrawing);

            string innerCornerRadius = drawSettings.GeometryConverter.GetDisplayString(section.InnerCornerRadius);
            MeasurementsTextModel measurementsText = new MeasurementsTextModel(canvas, drawX1001 + 5, drawY1001 - 5, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, innerCornerRadius);

        }
    }
}
