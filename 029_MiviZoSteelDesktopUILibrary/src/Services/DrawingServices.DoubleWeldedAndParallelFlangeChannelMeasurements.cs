/*
 * Adds dimension annotations to a WPF canvas for three built-up sections: a double welded angle, a
 * double welded channel and a pair of hot rolled parallel flange channels. Each method first calls
 * ISectionMeasurements for the overall height. It then reads extents and line start points from
 * the sub-shapes of sectionShape, mapping model y to canvas X and model z to canvas Y through
 * canvasDrawingHelpers. From these it adds MeasurementsDrawing lines or MeasurementsArrowDrawing
 * arrows to the canvas, each with a MeasurementsTextModel label whose text comes from
 * drawSettings.GeometryConverter. The fixed sub-shape and line indexes mean the methods rely on
 * the order in which sectionShape was built.
 */
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public partial class DrawingServices
    {
        /// <summary>
        /// Needs sectionShape to have at least four sub-shapes, and sub-shapes 0 and 1 to have at
        /// least four lines each, or the indexing below fails. The width text passed to
        /// ISectionMeasurements is null; the width is labelled separately on the row drawn below.
        /// </summary>
        private void DoubleWeldedAngleMeasurements(
            Canvas canvas, 
            DoubleWeldedAngle section, 
            Shape sectionShape, 
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // whole section
            ISectionMeasurements(
                canvas, 
                section, 
                sectionShape,
                heightText: drawSettings.GeometryConverter.GetDisplayString(section.Depth),
                widthText: null,
                canvasDrawingHelpers: canvasDrawingHelpers);

            // horizontal measurement on bottom
            double offset = 18;
            // The width row covers both sub-shapes 0 and 1, so it takes the smaller of their
            // minimum y values and the larger of their maximums.
            double minY = Math.Min(sectionShape.SubShapes[0].MinY(), sectionShape.SubShapes[1].MinY());
            double maxY = Math.Max(sectionShape.SubShapes[0].MaxY(), sectionShape.SubShapes[1].MaxY());
            // The row sits 18 canvas units less than the canvas Y of the section's largest z. It
            // is shared by the width and spacing labels.
            double measurementsYOffset = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - offset;
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate(minY), measurementsYOffset), new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(maxY), measurementsYOffset)));
            // The label is centred on the model midpoint and bottom aligned on the row. The
            // instance is not stored, so its constructor is the only place the canvas is handed
            // over.
            new MeasurementsTextModel(canvas, canvasDrawingHelpers.XCoordinateToCanvasCoordinate((minY + maxY) / 2),
                measurementsYOffset, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, drawSettings.GeometryConverter.GetDisplayString(section.Width));

            // spacing
            double minX = Math.Max(sectionShape.SubShapes[2].MaxY(), sectionShape.SubShapes[3].MaxY());
            // Spacing reuses the width row's canvas Y, so both dimensions share one line.
            double measurementsXOffset = measurementsYOffset;
            // The spacing runs from the larger maximum y of sub-shapes 2 and 3 to minY, the left
            // edge of the width row.
            double measurementStart = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(minX);
            double measurementEnd = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(minY);
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(measurementStart, measurementsXOffset), new Coordinate(measurementEnd, measurementsXOffset)));
            new MeasurementsTextModel(canvas, (measurementStart + measurementEnd) / 2, measurementsXOffset, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, drawSettings.GeometryConverter.GetDisplayString(section.Spacing));

            // vertical flange thickness
            double arrowYOffset = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.SubShapes[0].Lines[2].Start.z + sectionShape.SubShapes[0].Lines[3].Start.z) / 1.3);
            double arrowStartX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[2].Start.y);
            double arrowEndX = arrowYOffset;
            double arrowEndY = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.y);
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(arrowStartX, arrowYOffset), new Coordinate(arrowEndY, arrowEndX)));
            string dimension = drawSettings.GeometryConverter.GetDisplayString(section.VerticalFlangeThickness);
            new MeasurementsTextModel(canvas, arrowStartX, arrowYOffset, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, dimension);

            // horizontal flange thickness
            double arrowYOffsetHorizontal = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z);
            double arrowXOffset = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.SubShapes[1].Lines[2].Start.y + sectionShape.SubShapes[1].Lines[1].Start.y) / 1.5);
            double arrowStartYHorizontal = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[3].Start.z);
            double arrowEndXHorizontal = arrowXOffset;
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(arrowXOffset, arrowYOffsetHorizontal), new Coordinate(arrowEndXHorizontal, arrowStartYHorizontal)));
            string dimensionHorizontal = drawSettings.GeometryConverter.GetDisplayString(section.HoizontalFlangeThickness);
            new MeasurementsTextModel(canvas, arrowXOffset, arrowYOffsetHorizontal, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, dimensionHorizontal);
        }
        /// <summary>
        /// Requires at least five sub-shapes, at least five lines in sub-shape 2 and at least three
        /// in sub-shape 1. The labels use the section's h, b, Spacing, tf and tw values.
        /// </summary>
        private void DoubleWeldedChannelMeasurements(
            Canvas canvas,
            DoubleWeldedChannel section,
            Shape sectionShape, 
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // whole section
            ISectionMeasurements(canvas, section, sectionShape, heightText: drawSettings.GeometryConverter.GetDisplayString(section.h), null, canvasDrawingHelpers);

            // horizontal measurement on bottom
            double offset = 18;
            // The width row spans from the minimum y of sub-shape 1 to the maximum y of sub-shape
            // 2.
            double minY = sectionShape.SubShapes[1].MinY();
            double maxY = sectionShape.SubShapes[2].MaxY();
            // This is the same 18-unit row as in the angle method, shared by the b and Spacing
            // labels.
            double measurementsYOffset = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - offset;

            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(minY), measurementsYOffset), new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(maxY), measurementsYOffset)));
            new MeasurementsTextModel(canvas, canvasDrawingHelpers.XCoordinateToCanvasCoordinate((minY + maxY) / 2),
                measurementsYOffset, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, drawSettings.GeometryConverter.GetDisplayString(section.b));

            // spacing

            double measurementsXOffset = measurementsYOffset;
            // Spacing runs from the maximum y of sub-shape 4 to minY, on the same row as the
            // width.
            double measurementStart = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[4].MaxY());
            double measurementEnd = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(minY); ;
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(measurementStart, measurementsXOffset), new Coordinate(measurementEnd, measurementsXOffset)));
            new MeasurementsTextModel(canvas, (measurementStart + measurementEnd) / 2, measurementsXOffset, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, drawSettings.GeometryConverter.GetDisplayString(section.Spacing));


            // flange thickness

            double arrowXOffsetVerticalFlange = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].MinY() - (sectionShape.SubShapes[2].MinY() - sectionShape.SubShapes[2].MaxY()) / 1.3);
            double arrowStartYVerticalFlange = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].Lines[2].Start.z);
            double arrowEndXVerticalFlange = arrowXOffsetVerticalFlange;
            double arrowEndYVerticalFlange = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].Lines[4].Start.z);
            MeasurementsDrawing arrowLineVertical = new MeasurementsDrawing(new Coordinate(arrowXOffsetVerticalFlange, arrowStartYVerticalFlange), new Coordinate(arrowEndXVerticalFlange, arrowEndYVerticalFlange));
            canvas.Children.Add(arrowLineVertical);
            string dimensionVertical = drawSettings.GeometryConverter.GetDisplayString(section.tf);
            new MeasurementsTextModel(canvas, arrowEndXVerticalFlange, arrowEndYVerticalFlange, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, dimensionVertical);

            // web thickness

            double arrowYOffsetHorizontal = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - (sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z) / 1.3);
            double arrowStartXHorizontal = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.y);
            double arrowEndYHorizontal = arrowYOffsetHorizontal;
            double arrowEndXHorizontal = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.y);
            MeasurementsDrawing arrowLineHorizontal = new MeasurementsDrawing(new Coordinate(arrowStartXHorizontal, arrowYOffsetHorizontal), new Coordinate(arrowEndXHorizontal, arrowEndYHorizontal));
            canvas.Children.Add(arrowLineHorizontal);
            string dimensionHorizontal = drawSettings.GeometryConverter.GetDisplayString(section.tw);
            new MeasurementsTextModel(canvas, arrowEndXHorizontal, arrowEndYHorizontal, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, dimensionHorizontal);
        }
        /// <summary>
        /// Requires at least two sub-shapes. The left sub-shape needs at least eleven lines and the
        /// right one at least twelve. Radius marks are drawn only when r1 or r2 is non-zero.
        /// </summary>
        private void DoubleHotRolledParallelFlangeChannelMeasurements(
            Canvas canvas, 
            DoubleHotRolledParallelFlangeChannel section, 
            Shape sectionShape, 
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // whole section
            ISectionMeasurements(canvas, 
                section, 
                sectionShape, 
                heightText: drawSettings.GeometryConverter.GetDisplayString(section.h),
                null,
                canvasDrawingHelpers);

            // The width label covers only the left channel, so it uses that sub-shape's own y
            // extent.
            Shape leftSection = sectionShape.SubShapes[0];

            // horizontal measurement on bottom
            double offset = 18;
            // The same 18-unit row holds both the b and the Spacing labels.
            double measurementsYOffset = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - offset;

            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(leftSection.MinY()), measurementsYOffset),
                new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(leftSection.MaxY()), measurementsYOffset)));
            new MeasurementsTextModel(canvas, 
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate((leftSection.MinY() + leftSection.MaxY()) / 2),
                measurementsYOffset,
                TextBlockHorizontalAligment.Center,
                TextBlockVerticalAligment.Bottom,
                drawSettings.GeometryConverter.GetDisplayString(section.b));

            // spacing

            double measurementsXOffset = measurementsYOffset;
            // Spacing runs from the maximum y of the right channel to the minimum y of the left
            // channel.
            double measurementStart = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].MaxY());
            double measurementEnd = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(leftSection.MinY()); ;
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(measurementStart, measurementsXOffset), new Coordinate(measurementEnd, measurementsXOffset)));
            new MeasurementsTextModel(canvas, 
                (measurementStart + measurementEnd) / 2, 
                measurementsXOffset, 
                TextBlockHorizontalAligment.Center, 
                TextBlockVerticalAligment.Bottom, 
                drawSettings.GeometryConverter.GetDisplayString(section.Spacing));

            // web thickness
            Shape rightSection = sectionShape.SubShapes[1];
            double dimensionsOffsetY = canvas.ActualHeight / 2 + canvasDrawingHelpers.YCoordinateToCanvasCoordinate(rightSection.Lines[6].Start.z + rightSection.Lines[7].Start.z) / 4;
            double measurementStartXVertical = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(rightSection.Lines[6].Start.y);
            double measurementEndXVertical = dimensionsOffsetY;
            double measurementEndYVertical = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(rightSection.Lines[11].Start.y);
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(measurementStartXVertical, dimensionsOffsetY), new Coordinate(measurementEndYVertical, measurementEndXVertical)));
            string dimension = drawSettings.GeometryConverter.GetDisplayString(section.tw);
            // The label is right aligned one canvas unit left of the line start, so it sits
            // outside the web.
            new MeasurementsTextModel(canvas,
                measurementStartXVertical - 1,
                dimensionsOffsetY,
                TextBlockHorizontalAligment.Right,
                TextBlockVerticalAligment.Center,
                dimension);

            // flange thickness
            double minY = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(leftSection.MinY() - (leftSection.MinY() - leftSection.MaxY()) / 1.3);
            double arrowYOffset = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(leftSection.Lines[2].Start.z);
            double arrowEndX = minY; ;
            double arrowEndY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(leftSection.Lines[4].Start.z);
            MeasurementsDrawing arrowLine = new MeasurementsDrawing(new Coordinate(minY, arrowYOffset), new Coordinate(arrowEndX, arrowEndY));
            canvas.Children.Add(arrowLine);
            string thickness = drawSettings.GeometryConverter.GetDisplayString(section.tf);
            new MeasurementsTextModel(canvas, arrowEndX, arrowEndY, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, thickness);

            // r1 at left section line 8
            if (section.r1 != 0)
            {

                Coordinate start = leftSection.Lines[7].Start;
                Coordinate end = leftSection.Lines[8].Start;
                double heightMarkOffset = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(start.z - (start.z - end.z) / 1.3);
                double widthMarkOffset = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(start.y - (start.y - end.y) / 3);
                // The arrow runs diagonally, from the mark to a point 7 canvas units right and 7
                // up.
                MeasurementsArrowDrawing arrow = new MeasurementsArrowDrawing(widthMarkOffset,
                                                            heightMarkOffset,
                                                            widthMarkOffset + 7,
                                                            heightMarkOffset - 7);
                canvas.Children.Add(arrow);
                var dimensionText = drawSettings.GeometryConverter.GetDisplayString(section.r1);
                // The text sits 4 units right and 4 up from the mark, left and bottom aligned, so
                // it follows the arrow's direction.
                new MeasurementsTextModel(canvas, widthMarkOffset + 4, heightMarkOffset - 4, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, dimensionText);

            }

            // r2 at left section line 9
            if (section.r2 != 0)
            {

                double widthMarkOffset = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(leftSection.Lines[10].Start.z - (leftSection.Lines[10].Start.z - leftSection.Lines[9].Start.z) / 1.3);
                double heightMarkOffset = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(leftSection.Lines[10].Start.y - (leftSection.Lines[10].Start.y - leftSection.Lines[9].Start.y) / 3);
                // The X value goes first here, so the r2 arrow has the same diagonal, 7 right and
                // 7 up, as the r1 arrow.
                MeasurementsArrowDrawing arrow = new MeasurementsArrowDrawing(heightMarkOffset,
                                                            widthMarkOffset,
                                                            heightMarkOffset + 7,
                                                            widthMarkOffset - 7);
                canvas.Children.Add(arrow);
                var dimensionText = drawSettings.GeometryConverter.GetDisplayString(section.r2);
                // The r2 label uses the same 4-unit offset and alignment as the r1 label.
                new MeasurementsTextModel(canvas, heightMarkOffset + 4, widthMarkOffset - 4, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, dimensionText);
            }
        }
    }
}
