/*
 * Adds dimension annotations to a WPF Canvas for three paired steel sections: a double tapered
 * flange channel, a double hot-rolled angle and a double hot-rolled equal leg angle. Each method
 * first calls ISectionMeasurements for the shared height dimension, passing null width text. It
 * then adds its own MeasurementsDrawing lines, MeasurementsArrowDrawing arrows and
 * MeasurementsTextModel labels. Their positions come from sectionShape bounds and from the Start
 * points of particular outline Lines. Model y maps to canvas horizontal through
 * XCoordinateToCanvasCoordinate, and model z maps to canvas vertical through
 * YCoordinateToCanvasCoordinate. Radius, lip and slope annotations are drawn only when their
 * section value is nonzero.
 */
using System.Windows.Controls;
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Services;
using Shape = MiviZo.Steel.Library.Models.Geometry.Shape;
namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public partial class DrawingServices
    {
        /// <summary>
        /// Annotates a double tapered flange channel. The section shape must have at least two
        /// SubShapes. Index 0 is used as the channel whose width, flange and lip are dimensioned,
        /// and index 1 as its partner. Both outlines must have at least twelve Lines, because fixed
        /// indices up to 11 are read from each.
        /// </summary>
        private void DoubleTaperedFlangeChannelMeasurements(Canvas canvas, DoubleTaperedFlangeChannel section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Draws the overall height from section.h before the channel-specific dimensions.
            // Width text is null because the width of a single channel is dimensioned below
            // instead of the whole pair.
            ISectionMeasurements(
                canvas: canvas,
                steelSection: section,
                sectionShape: sectionShape,
                heightText: drawSettings.GeometryConverter.GetDisplayString(section.h, false),
                widthText: null,
                canvasDrawingHelpers: canvasDrawingHelpers);

            // The indexer throws if SubShapes holds fewer than one shape, and the spacing step
            // throws if it holds fewer than two.
            var lipShape = sectionShape.SubShapes[0];
            // The width and spacing dimensions share one row. It lies 18 canvas units toward the
            // top of the canvas from where the section's greatest z maps.
            double offsetDistance = 18;

            //Width Measurement
            var yCoord = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - offsetDistance;
            // The width line spans the MinY-to-MaxY extent of the first sub-shape only, so it
            // measures section.b for one channel rather than the pair.
            var measurementsDraw = new MeasurementsDrawing(
            new Coordinate(
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.MinY()),
                yCoord),
            new Coordinate(
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.MaxY()),
                yCoord));
            // The line drawings are added to canvas.Children here, while each text model is handed
            // the canvas through its constructor. Children added later sit above earlier ones at
            // equal ZIndex.
            canvas.Children.Add(measurementsDraw);
            //Width Text Display
            new MeasurementsTextModel(
                canvas: canvas,
                xCenter: canvasDrawingHelpers.XCoordinateToCanvasCoordinate((lipShape.MinY() + lipShape.MaxY()) / 2),
                yCenter: yCoord,
                horizontalAligment: TextBlockHorizontalAligment.Center,
                verticalAligment: TextBlockVerticalAligment.Bottom,
                text: drawSettings.GeometryConverter.GetDisplayString(section.b, false));

            //Spacing Measurement
            var yCoord2 = yCoord;
            // The spacing line runs from the right edge of SubShapes[1] to the left edge of
            // SubShapes[0]. It measures the gap only if SubShapes[1] lies at lower y. For example,
            // if one channel ends at y = -10 and the other starts at y = 10, the line covers 20
            // model units.
            var startWeb2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].MaxY());
            // Shares the left edge used by the width line, so the two dimensions meet end to end
            // on the same row.
            var endWeb2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.MinY());
            // Both endpoints are already canvas values, so the label centre below is their plain
            // average rather than a mapped model midpoint.
            var measurementsDraw2 = new MeasurementsDrawing(
            new Coordinate(
                startWeb2,
                yCoord2),
            new Coordinate(
                endWeb2,
                yCoord2));
            canvas.Children.Add(measurementsDraw2);

            //Spacing Text Display
            new MeasurementsTextModel(
                canvas: canvas,
                xCenter: (startWeb2 + endWeb2) / 2,
                yCenter: yCoord2,
                horizontalAligment: TextBlockHorizontalAligment.Center,
                verticalAligment: TextBlockVerticalAligment.Bottom,
                text: drawSettings.GeometryConverter.GetDisplayString(section.Spacing, false));

            //Thickness Web Measurement
            var webShape = sectionShape.SubShapes[1];
            // The names are swapped here: the xcoord values hold canvas vertical positions and the
            // ycoord values hold horizontal positions. The quarter is taken of the already mapped
            // value of the two z values' sum, then added to half the canvas height. For example, a
            // height of 400 and a mapped value of 120 give 200 + 30 = 230.
            double xcoord0 = (canvas.ActualHeight / 2 + canvasDrawingHelpers.YCoordinateToCanvasCoordinate(webShape.Lines[6].Start.z + webShape.Lines[7].Start.z) / 4); // a height has been set at canvas height so we can start midway as reference
            double ycoord0 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(webShape.Lines[6].Start.y);
            double xcoord1 = xcoord0;
            double ycoord1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(webShape.Lines[11].Start.y);
            // Coordinate takes the horizontal value first, as in the other calls that pass an
            // XCoordinateToCanvasCoordinate result first. That is why the swapped-name variables
            // are passed in this order.
            MeasurementsDrawing tw = new MeasurementsDrawing(
            new Coordinate(
                ycoord0,
                xcoord0),
            new Coordinate(
                ycoord1,
                xcoord1));
            canvas.Children.Add(tw);

            // section.tw is formatted with the same GeometryConverter call used for every length
            // on this drawing.
            var twText = drawSettings.GeometryConverter.GetDisplayString(section.tw, false);
            var twTextModel = new MeasurementsTextModel(
                canvas: canvas,
                xCenter: ycoord0 - 1,
                yCenter: xcoord0,
                horizontalAligment: TextBlockHorizontalAligment.Right,
                verticalAligment: TextBlockVerticalAligment.Center,
                text: twText);

            //Thickness Flange Measurement
            var xcoord2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.MaxY() - section.b1);
            var ycoord2_0 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(lipShape.Lines[11].Start.z);
            // The bottom end is one flange thickness above the section's lowest z, so the line's z
            // extent depends on both the outline and section.tf.
            var ycoord2_1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ() + section.tf);
            MeasurementsDrawing tf = new MeasurementsDrawing(
            new Coordinate(
                xcoord2,
                ycoord2_0),
            new Coordinate(
                xcoord2,
                ycoord2_1));
            // The flange thickness line is added to the canvas before its label is placed.
            canvas.Children.Add(tf);

            // section.tf is formatted with the geometry converter for the label above the line.
            var tfText = drawSettings.GeometryConverter.GetDisplayString(section.tf, false);
            // Bottom alignment one unit above the lower end places the tf label just over that
            // end.
            var tfTextModel = new MeasurementsTextModel(
                canvas: canvas,
                xCenter: xcoord2,
                yCenter: ycoord2_1 - 1,
                horizontalAligment: TextBlockHorizontalAligment.Center,
                verticalAligment: TextBlockVerticalAligment.Bottom,
                text: tfText);

            //Draw the lip
            if (section.b1 != 0)
            {
                //X Axis
                double x1 = xcoord2;
                // The lip dimension sits 6 canvas units off the flange thickness line's top end.
                // It runs from the same horizontal position to MaxY, so its length is b1 in model
                // units.
                double y1 = ycoord2_0 + 6;
                // The right end x2 is the mapped MaxY of the first sub-shape, the same outer edge
                // used by the width line.
                double x2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.MaxY());
                // y2 equals y1, so the lip dimension line is horizontal.
                double y2 = ycoord2_0 + 6;
                // Created only inside this guard, so no lip dimension appears when b1 is 0.
                MeasurementsDrawing lipDraw = new MeasurementsDrawing(
                new Coordinate(
                    x1,
                    y1),
                new Coordinate(
                    x2,
                    y2));
                // The lip line is added before its label.
                canvas.Children.Add(lipDraw);

                //Width Text Display
                var b1Text = drawSettings.GeometryConverter.GetDisplayString(section.b1, false);
                // The label is left-aligned at the right end, so it extends past the section's
                // outer edge rather than over the lip.
                new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: x2,
                    yCenter: y2,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Center,
                    text: b1Text);
            }

            //Draw the first radius(r1)
            if (section.r1 != 0)
            {
                double start_z = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(lipShape.Lines[8].Start.z - (lipShape.Lines[8].Start.z - lipShape.Lines[7].Start.z) / 3);
                // The same one-third step in y keeps the tip on the segment joining the two
                // starts.
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.Lines[8].Start.y - (lipShape.Lines[8].Start.y - lipShape.Lines[7].Start.y) / 3);
                //r1 arrow drawings
                MeasurementsArrowDrawing r1 = new MeasurementsArrowDrawing(
                    start_y,
                    start_z,
                    start_y + 6,
                    start_z - 6);
                // The arrow points 6 units right and 6 units toward the canvas top from the tip.
                canvas.Children.Add(r1);

                // section.r1 is formatted as a length with the geometry converter.
                string r1Text = drawSettings.GeometryConverter.GetDisplayString(section.r1, false);
                // The label sits just past the arrow's tail, left- and bottom-aligned so it reads
                // away from the outline.
                var r1TextModel = new MeasurementsTextModel(canvas: canvas, xCenter: start_y + 4, yCenter: start_z - 2, horizontalAligment: TextBlockHorizontalAligment.Left, verticalAligment: TextBlockVerticalAligment.Bottom, text: r1Text);
            }

            //Draw the second radius(r2)
            if (section.r2 != 0)
            {
                double start_z = canvas.ActualHeight - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(lipShape.Lines[10].Start.z - (lipShape.Lines[10].Start.z - lipShape.Lines[9].Start.z) / 1.3);
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.Lines[10].Start.y - (lipShape.Lines[10].Start.y - lipShape.Lines[9].Start.y) / 3);
                //r2 arrow drawings
                MeasurementsArrowDrawing r2 = new MeasurementsArrowDrawing(
                    start_y,
                    start_z,
                    start_y + 7,
                    start_z + 7);
                // This arrow points 7 units right and 7 units toward the canvas bottom, the
                // opposite vertical direction from r1.
                canvas.Children.Add(r2);

                //r2 text
                string r2Text = drawSettings.GeometryConverter.GetDisplayString(section.r2, false);
                // Top alignment below the tail matches the downward arrow.
                var r2TextModel = new MeasurementsTextModel(canvas: canvas, xCenter: start_y + 5, yCenter: start_z + 5, horizontalAligment: TextBlockHorizontalAligment.Left, verticalAligment: TextBlockVerticalAligment.Top, text: r2Text);
            }

            //Slope Text Display(sf)
            if (section.sf != 0)
            {
                var cord28 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(lipShape.Lines[5].Start.z - (lipShape.Lines[5].Start.z - lipShape.Lines[4].Start.z) / 2);
                // The horizontal anchor is the matching y midpoint of the same two line starts.
                var cord48 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(lipShape.Lines[5].Start.y - (lipShape.Lines[5].Start.y - lipShape.Lines[4].Start.y) / 2);

                // Uses SlopeConverter with true, where every length on this drawing uses
                // GeometryConverter with false.
                var sfText = drawSettings.SlopeConverter.GetDisplayString(section.sf, true);
                // Only a label is placed for the slope, with no line or arrow.
                var sfTextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: cord48,
                    yCenter: cord28,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Top,
                    text: sfText);
            }
        }

        /// <summary>
        /// Annotates a double hot-rolled angle from the single outline sectionShape.Lines, which
        /// needs at least sixteen entries. The width is measured from y = Spacing/2 to the shape's
        /// MaxY. So the angle is taken to start half the spacing right of y = 0.
        /// </summary>
        private void DoubleHotRolledAngleMeasurements(Canvas canvas, DoubleHotRolledAngle section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {

            // The height comes from section.Depth. Width text is null because one angle's width is
            // dimensioned below.
            ISectionMeasurements(
                canvas: canvas,
                steelSection: section,
                sectionShape: sectionShape,
                heightText: drawSettings.GeometryConverter.GetDisplayString(section.Depth, false),
                widthText: null,
                canvasDrawingHelpers: canvasDrawingHelpers);

            //Width Measurement
            double offsetDistance = 18;
            // Both horizontal dimensions share this row, 18 canvas units toward the top from the
            // mapped greatest z.
            var yCoord0 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - offsetDistance;
            // xCoord0 and xCoord1 stay in model y until they are mapped. For example, Spacing 10
            // and MaxY 105 give a width line from 5 to 105 with its label at mapped 55.
            double xCoord0 = section.Spacing / 2;
            // MaxY is the far edge of the outline, which closes the width dimension on the outer
            // side.
            double xCoord1 = sectionShape.MaxY();
            // The width line runs from the inner edge at half the spacing to MaxY, on the shared
            // row.
            var measurementsDraw = new MeasurementsDrawing(
            new Coordinate(
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate(xCoord0),
                yCoord0),
            new Coordinate(
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate(xCoord1),
                yCoord0));
            // The width line is added before its label and before the spacing line.
            canvas.Children.Add(measurementsDraw);
            //Width Text Display
            new MeasurementsTextModel(
                canvas: canvas,
                xCenter: canvasDrawingHelpers.XCoordinateToCanvasCoordinate((xCoord0 + xCoord1) / 2),
                yCenter: yCoord0,
                horizontalAligment: TextBlockHorizontalAligment.Center,
                verticalAligment: TextBlockVerticalAligment.Bottom,
                text: drawSettings.GeometryConverter.GetDisplayString(section.Width, false));

            //Spacing Measurement
            var yCoord = yCoord0;
            // The spacing line is centred on y = 0 and spans exactly Spacing model units, ending
            // where the width line begins.
            var startWeb = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-section.Spacing / 2);
            // The right end reuses xCoord0, so spacing and width meet at the same point.
            var endWeb = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(xCoord0);
            // Both ends are canvas values, so the label centre below is their plain average.
            var measurementsDraw2 = new MeasurementsDrawing(
            new Coordinate(
                startWeb,
                yCoord),
            new Coordinate(
                endWeb,
                yCoord));
            // The spacing line is added before its label.
            canvas.Children.Add(measurementsDraw2);

            //Spacing Text Display
            new MeasurementsTextModel(
                canvas: canvas,
                xCenter: (startWeb + endWeb) / 2,
                yCenter: yCoord,
                horizontalAligment: TextBlockHorizontalAligment.Center,
                verticalAligment: TextBlockVerticalAligment.Bottom,
                text: drawSettings.GeometryConverter.GetDisplayString(section.Spacing, false));

            //Vertical Flange Thickness Measurement
            var startX = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[3].Start.z + sectionShape.Lines[4].Start.z) / 2);
            var startY = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[4].Start.y);
            // endX equals startX, so the line keeps one vertical position.
            var endX = startX;
            var endY = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            // The horizontal value goes first into Coordinate, so the Y-named variables lead.
            MeasurementsDrawing measurements = new MeasurementsDrawing(
            new Coordinate(
                startY,
                startX),
            new Coordinate(
                endY,
                endX));
            // The thickness line is added before its label.
            canvas.Children.Add(measurements);

            // The label text comes from VerticalFlangeThickness, formatted as a length.
            var XTheoryText = drawSettings.GeometryConverter.GetDisplayString(section.VerticalFlangeThickness, false);
            var textModel = new MeasurementsTextModel(
                canvas: canvas,
                xCenter: startY,
                yCenter: startX,
                horizontalAligment: TextBlockHorizontalAligment.Left,
                verticalAligment: TextBlockVerticalAligment.Center,
                text: XTheoryText);

            //Flange Thickness Measurement
            var xcoord = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z);
            var ycoord = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[15].Start.y + sectionShape.Lines[14].Start.y) / 1);
            var xcoord1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[8].Start.z);
            // ycoord1 equals ycoord, so the line is vertical.
            var ycoord1 = ycoord;

            // Coordinate again takes the horizontal value first.
            var measurements1 = new MeasurementsDrawing(new Coordinate(ycoord, xcoord), new Coordinate(ycoord1, xcoord1));
            // The line is added before its label.
            canvas.Children.Add(measurements1);

            // The label text comes from HoizontalFlangeThickness.
            string widthText = drawSettings.GeometryConverter.GetDisplayString(section.HoizontalFlangeThickness, false);
            var widthML = new MeasurementsTextModel(canvas: canvas, xCenter: ycoord, yCenter: xcoord, horizontalAligment: TextBlockHorizontalAligment.Center, verticalAligment: TextBlockVerticalAligment.Bottom, text: widthText);

            //Draw the root fillet radius
            if (section.RootFilletRadius != 0)
            {
                double start_x = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.z - (sectionShape.Lines[5].Start.z - sectionShape.Lines[4].Start.z) / 3);
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[4].Start.y - (sectionShape.Lines[4].Start.y - sectionShape.Lines[5].Start.y) / 3);
                // The arrow points 7 units right and 7 units toward the canvas top.
                MeasurementsArrowDrawing r = new MeasurementsArrowDrawing(
                    start_y,
                    start_x,
                    start_y + 7,
                    start_x - 7);
                // The root fillet arrow is added before its label.
                canvas.Children.Add(r);

                //r text
                string rText = drawSettings.GeometryConverter.GetDisplayString(section.RootFilletRadius, false);
                // The label is offset 5 units along the arrow direction, left- and bottom-aligned.
                var rTextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: start_y + 5,
                    yCenter: start_x - 5,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Bottom,
                    text: rText);
            }

            //Draw the horizontal flange toe radius
            if (section.HoizontalFlangeToeRadius != 0)
            {
                double start_x = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[7].Start.z - (sectionShape.Lines[7].Start.z - sectionShape.Lines[6].Start.z) / 1.3);
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.y - (sectionShape.Lines[6].Start.y - sectionShape.Lines[7].Start.y) / 1.3);
                // The arrow has the same up-right direction as the root fillet arrow.
                MeasurementsArrowDrawing r = new MeasurementsArrowDrawing(
                    start_y,
                    start_x,
                    start_y + 7,
                    start_x - 7);
                // The toe radius arrow is added before its label.
                canvas.Children.Add(r);

                // HoizontalFlangeToeRadius is formatted as a length.
                string rText = drawSettings.GeometryConverter.GetDisplayString(section.HoizontalFlangeToeRadius, false);
                // The label is placed and aligned the same way as the root fillet label.
                var rTextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: start_y + 5,
                    yCenter: start_x - 5,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Bottom,
                    text: rText);
            }

            //Draw the vertical flange toe radius
            if (section.VerticalFlangeToeRadius != 0)
            {
                double start_x = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[2].Start.z - (sectionShape.Lines[2].Start.z - sectionShape.Lines[3].Start.z) / 3); //this is like 2/3rds distance from the theoritical surface
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[3].Start.y - (sectionShape.Lines[3].Start.y - sectionShape.Lines[2].Start.y) / 3);
                // This arrow is longer horizontally, 10 units right and 7 toward the canvas
                // bottom, and points down where the other two point up.
                MeasurementsArrowDrawing r = new MeasurementsArrowDrawing(
                    start_y,
                    start_x,
                    start_y + 10,
                    start_x + 7);
                // The vertical toe radius arrow is added before its label.
                canvas.Children.Add(r);

                // VerticalFlangeToeRadius is formatted as a length.
                string rText = drawSettings.GeometryConverter.GetDisplayString(section.VerticalFlangeToeRadius, false);
                // The label is top-aligned 8 and 5 units off the tip, to follow the downward
                // arrow.
                var rTextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: start_y + 8,
                    yCenter: start_x + 5,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Top,
                    text: rText);
            }
        }

        /// <summary>
        /// Annotates a double hot-rolled equal leg angle. It draws height, spacing, thickness and
        /// up to four radii from sectionShape.Lines, which needs at least twelve entries, but no
        /// leg width dimension.
        /// </summary>
        private void DoubleHotRolledEqualLegAngleMeasurements(Canvas canvas, DoubleHotRolledEqualLegAngle section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // The height comes from section.h, with null width text.
            ISectionMeasurements(
                canvas: canvas,
                steelSection: section,
                sectionShape: sectionShape,
                heightText: drawSettings.GeometryConverter.GetDisplayString(section.h, false),
                widthText: null,
                canvasDrawingHelpers: canvasDrawingHelpers);

            //Spacing Measurement
            double offsetDistance = 18;
            // The spacing row sits 18 canvas units toward the top from the mapped greatest z.
            var yCoord = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - offsetDistance;
            // The spacing line runs symmetrically from -Spacing/2 to +Spacing/2 about y = 0.
            var startFlange = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-section.Spacing / 2);
            // The right end is mapped from +Spacing/2, matching the negative left end.
            var endFlange = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(section.Spacing / 2);
            // Both ends are canvas values, and the label below centres on their average.
            var measurementsDraw = new MeasurementsDrawing(
            new Coordinate(
                startFlange,
                yCoord),
            new Coordinate(
                endFlange,
                yCoord));
            // The spacing line is added before its label.
            canvas.Children.Add(measurementsDraw);
            //Spacing Text Display
            new MeasurementsTextModel(
                canvas: canvas,
                xCenter: (startFlange + endFlange) / 2,
                yCenter: yCoord,
                horizontalAligment: TextBlockHorizontalAligment.Center,
                verticalAligment: TextBlockVerticalAligment.Bottom,
                text: drawSettings.GeometryConverter.GetDisplayString(section.Spacing, false));

            //Thickness Measurement
            var xcoord = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[4].Start.z + sectionShape.Lines[5].Start.z) / 2);
            var ycoord = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[4].Start.y);
            // xcoord1 equals xcoord, so the thickness line is horizontal.
            var xcoord1 = xcoord;
            var ycoord1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            // The horizontal value goes first into Coordinate.
            MeasurementsDrawing measurements = new MeasurementsDrawing(
            new Coordinate(
                ycoord,
                xcoord),
            new Coordinate(
                ycoord1,
                xcoord1));
            // The thickness line is added before its label.
            canvas.Children.Add(measurements);

            // The label shows section.t.
            var thicknessText = drawSettings.GeometryConverter.GetDisplayString(section.t, false);
            var textModel = new MeasurementsTextModel(
                canvas: canvas,
                xCenter: ycoord,
                yCenter: xcoord,
                horizontalAligment: TextBlockHorizontalAligment.Left,
                verticalAligment: TextBlockVerticalAligment.Center,
                text: thicknessText);

            //Draw the first radius(r1)
            if (section.r1 != 0)
            {
                double start_z = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z - (sectionShape.Lines[6].Start.z - sectionShape.Lines[5].Start.z) / 3);
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.y - (sectionShape.Lines[5].Start.y - sectionShape.Lines[6].Start.y) / 3);
                //r1 arrow drawings
                MeasurementsArrowDrawing r1 = new MeasurementsArrowDrawing(
                    start_y,
                    start_z,
                    start_y + 7,
                    start_z - 7);
                // The r1 arrow points 7 units right and 7 toward the canvas top.
                canvas.Children.Add(r1);

                // section.r1 is formatted as a length.
                string r1Text = drawSettings.GeometryConverter.GetDisplayString(section.r1, false);
                // The label is offset 5 units past the tail and bottom-aligned.
                var r1TextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: start_y + 5,
                    yCenter: start_z - 5,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Bottom,
                    text: r1Text);
            }

            //Draw the second radius(r2)
            if (section.r2 != 0)
            {
                double start_z = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[8].Start.z - (sectionShape.Lines[8].Start.z - sectionShape.Lines[7].Start.z) / 1.3);
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[7].Start.y - (sectionShape.Lines[7].Start.y - sectionShape.Lines[8].Start.y) / 1.3);
                //r2 arrow drawings
                MeasurementsArrowDrawing r2 = new MeasurementsArrowDrawing(
                    start_y,
                    start_z,
                    start_y + 7,
                    start_z - 7);
                // The r2 arrow has the same up-right direction as r1.
                canvas.Children.Add(r2);

                //r2 text
                string r2Text = drawSettings.GeometryConverter.GetDisplayString(section.r2, false);
                // The r2 label is placed like r1's.
                var r2TextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: start_y + 5,
                    yCenter: start_z - 5,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Bottom,
                    text: r2Text);
            }

            //Draw the third radius(r3)
            if (section.r3 != 0)
            {
                double start_z = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[9].Start.z - (sectionShape.Lines[9].Start.z - sectionShape.Lines[10].Start.z) / 1.3);
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.y - (sectionShape.Lines[10].Start.y - sectionShape.Lines[9].Start.y) / 1.3);
                //r3 arrow drawings
                MeasurementsArrowDrawing r3 = new MeasurementsArrowDrawing(
                    start_y,
                    start_z,
                    start_y + 7,
                    start_z + 7);
                // This arrow points down-right, so its label below is top-aligned.
                canvas.Children.Add(r3);

                // section.r3 is formatted as a length.
                string r3Text = drawSettings.GeometryConverter.GetDisplayString(section.r3, false);
                // The label is offset 5 units down-right and top-aligned.
                var r3TextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: start_y + 5,
                    yCenter: start_z + 5,
                    horizontalAligment: TextBlockHorizontalAligment.Left,
                    verticalAligment: TextBlockVerticalAligment.Top,
                    text: r3Text);
            }

            //Draw the fourth radius(r4)
            if (section.r4 != 0)
            {
                double start_z = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[11].Start.z - (sectionShape.Lines[11].Start.z - sectionShape.Lines[0].Start.z) / 3.5);
                double start_y = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[0].Start.y - (sectionShape.Lines[0].Start.y - sectionShape.Lines[11].Start.y) / 3.5);
                //r4 arrow drawings
                MeasurementsArrowDrawing r4 = new MeasurementsArrowDrawing(
                    start_y,
                    start_z,
                    start_y - 7,
                    start_z + 7);
                // The only leftward arrow here, 7 units left and 7 toward the canvas bottom. Its
                // label is therefore right-aligned so the text extends away from the section.
                canvas.Children.Add(r4);

                // section.r4 is formatted as a length.
                string r4Text = drawSettings.GeometryConverter.GetDisplayString(section.r4, false);
                // The label is offset 5 units down-left, right- and top-aligned.
                var r4TextModel = new MeasurementsTextModel(
                    canvas: canvas,
                    xCenter: start_y - 5,
                    yCenter: start_z + 5,
                    horizontalAligment: TextBlockHorizontalAligment.Right,
                    verticalAligment: TextBlockVerticalAligment.Top,
                    text: r4Text);
            }
        }
    }
}
