/*
 * Adds dimension annotations for five steel section types to a WPF Canvas whose layout size is
 * already known. Each method first passes the section's h value, and its b value except for the
 * angle, as display strings to ISectionMeasurements. It then reads fixed line and sub-shape
 * indices of the drawn Shape and converts their y and z values to canvas positions through
 * CanvasDrawingHelpers. MeasurementsDrawing lines and MeasurementsArrowDrawing pointers are added
 * to canvas.Children. MeasurementsTextModel labels are built from the canvas and from strings
 * produced by drawSettings' GeometryConverter or SlopeConverter.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public partial class DrawingServices
    {
        /// <summary>
        /// Annotates section with the shared h/b measurements, a horizontal measurement labelled
        /// with section.t, and an arrow and label for section.ri when ri is nonzero. It needs
        /// sectionShape.Lines to hold at least two entries and SubShapes[0].Lines at least eight.
        /// </summary>
        private void ColdFormedRectangularHollowSectionMeasurements(
            Canvas canvas,
            ColdFormedRectangularHollowSection section,
            Shape sectionShape,
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Runs before this method's own drawings, so the shared measurements come earlier in
            // canvas.Children, and WPF draws later children on top of earlier ones.
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h), drawSettings.GeometryConverter.GetDisplayString(section.b), canvasDrawingHelpers);


            // Start and end Y get the same value, so the t line is horizontal. The value is half
            // the canvas height minus the converted z gap between Lines[1] and Lines[0], so it is
            // measured from the canvas middle, unlike the ri anchor below.
            double measureDrawingStartY = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);
            double measureDrawingEndY = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);
            // The line runs from the start y of Lines[1] of the outer shape to the start y of
            // Lines[1] of SubShapes[0].
            double measureDrawingStartX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            double measureDrawingEndX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.y);
            var measurements = new MeasurementsDrawing(
            new Coordinate(measureDrawingStartX, measureDrawingStartY),
            new Coordinate(measureDrawingEndX, measureDrawingEndY));
            canvas.Children.Add(measurements);

            // The t label is anchored at the line's second point, the SubShapes[0] end.
            string tText = drawSettings.GeometryConverter.GetDisplayString(section.t);
            var measurementsText = new MeasurementsTextModel(
                canvas,
                measureDrawingEndX,
                measureDrawingEndY,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                tText
            );

            // Exact comparison with zero: only a value of exactly 0 skips the arrow and label, and
            // any other value, negative included, draws them.
            if (section.ri != 0)
            {
                // z is taken one third of the way from SubShapes[0].Lines[7].Start toward
                // Lines[0].Start. For example, z values 10 and 4 give 10 - (10 - 4) / 3 = 8, which
                // is then converted to canvas space.
                double measureDrawingStartYRi = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[7].Start.z - ((sectionShape.SubShapes[0].Lines[7].Start.z - sectionShape.SubShapes[0].Lines[0].Start.z) / 3));
                // y uses the same one-third rule but runs from Lines[0] toward Lines[7]. For
                // example, y values 9 and 3 give 9 - 6 / 3 = 7.
                double measureDrawingStartXRi = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.y - ((sectionShape.SubShapes[0].Lines[0].Start.y - sectionShape.SubShapes[0].Lines[7].Start.y) / 3));

                // The arrow spans a fixed 7 canvas units right and 7 up, because WPF canvas y
                // grows downward, so its size does not scale with the drawing.
                var arrowDrawing = new MeasurementsArrowDrawing(
                startX: measureDrawingStartXRi, startY: measureDrawingStartYRi,
                endX: measureDrawingStartXRi + 7, endY: measureDrawingStartYRi - 7);
                canvas.Children.Add(arrowDrawing);

                string riText = drawSettings.GeometryConverter.GetDisplayString(section.ri);
                // Offsets of 5 keep the label within the arrow's 7-unit diagonal, toward its far
                // end.
                var measurementsTextRi = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXRi + 5,
                    measureDrawingStartYRi - 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Bottom,
                    riText
                );
            }
        }


        /// <summary>
        /// Takes the same steps with the same indices as the cold-formed method, plus a second
        /// arrow and label for section.ro when ro is nonzero. That extra step needs
        /// sectionShape.Lines to hold at least seven entries.
        /// </summary>
        private void HotRolledRectangularHollowSectionMeasurements(
            Canvas canvas,
            HotRolledRectangularHollowSection section,
            Shape sectionShape,
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {

            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h), drawSettings.GeometryConverter.GetDisplayString(section.b), canvasDrawingHelpers);

            double measureDrawingStartY = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);
            double measureDrawingEndY = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);
            double measureDrawingStartX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            double measureDrawingEndX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.y);
            var measurements = new MeasurementsDrawing(
            new Coordinate(measureDrawingStartX, measureDrawingStartY),
            new Coordinate(measureDrawingEndX, measureDrawingEndY));
            canvas.Children.Add(measurements);

            string tText = drawSettings.GeometryConverter.GetDisplayString(section.t);
            var measurementsText = new MeasurementsTextModel(
                canvas,
                measureDrawingEndX,
                measureDrawingEndY,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                tText
            );

            // This is the same ri arrow and label as in the cold-formed method.
            if (section.ri != 0)
            {
                double measureDrawingStartYRi = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[7].Start.z - ((sectionShape.SubShapes[0].Lines[7].Start.z - sectionShape.SubShapes[0].Lines[0].Start.z) / 3));
                double measureDrawingStartXRi = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.y - ((sectionShape.SubShapes[0].Lines[0].Start.y - sectionShape.SubShapes[0].Lines[7].Start.y) / 3));

                var arrowDrawing = new MeasurementsArrowDrawing(
                startX: measureDrawingStartXRi, startY: measureDrawingStartYRi,
                endX: measureDrawingStartXRi + 7, endY: measureDrawingStartYRi - 7);
                canvas.Children.Add(arrowDrawing);

                string riText = drawSettings.GeometryConverter.GetDisplayString(section.ri);
                var measurementsTextRi = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXRi + 5,
                    measureDrawingStartYRi - 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Bottom,
                    riText
                );
            }

            // ro is checked separately from ri, so either annotation, both or neither may appear.
            if (section.ro != 0)
            {
                // Dividing by 1.3 puts z about 77% of the way from Lines[5].Start toward
                // Lines[6].Start. For example, z values 10 and 0 give 10 - 10 / 1.3 ≈ 2.31.
                double measureDrawingStartYRo = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.z - ((sectionShape.Lines[5].Start.z - sectionShape.Lines[6].Start.z) / 1.3));
                // Here y runs the other way, from Lines[6] toward Lines[5], still about 77% of the
                // gap.
                double measureDrawingStartXRo = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.y - ((sectionShape.Lines[6].Start.y - sectionShape.Lines[5].Start.y) / 1.3));
                // Unlike the ri arrow, this one goes 7 right and 7 down, and its Top-aligned label
                // sits 7 units below the anchor to match.
                var arrowDrawingRo = new MeasurementsArrowDrawing(
                startX: measureDrawingStartXRo, startY: measureDrawingStartYRo,
                endX: measureDrawingStartXRo + 7, endY: measureDrawingStartYRo + 7);
                canvas.Children.Add(arrowDrawingRo);

                string roText = drawSettings.GeometryConverter.GetDisplayString(section.ro);
                var measurementsTextRo = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXRo + 5,
                    measureDrawingStartYRo + 7,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Top,
                    roText
                );
            }
        }


        /// <summary>
        /// Annotates section with a horizontal t measurement and up to four arrows for r1 to r4,
        /// each skipped when its value is exactly zero. It passes null instead of a b string to
        /// ISectionMeasurements. Lines must hold at least twelve entries, since index 11 is read
        /// when r4 is nonzero.
        /// </summary>
        private void HotRolledEqualLegAngleMeasurements(
            Canvas canvas,
            HotRolledEqualLegAngle section,
            Shape sectionShape,
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {

            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h), null, canvasDrawingHelpers);

            // This is half the canvas height plus the converted z gap between Lines[4] and
            // Lines[5], where the hollow sections subtract it. Start and end Y match, so the line
            // is horizontal.
            double measureDrawingStartY = canvas.ActualHeight / 2 + canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[4].Start.z - sectionShape.Lines[5].Start.z));
            double measureDrawingStartX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[4].Start.y);
            // The line spans from the start y of Lines[4] to the start y of Lines[1].
            double measureDrawingEndX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            double measureDrawingEndY = canvas.ActualHeight / 2 + canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[4].Start.z - sectionShape.Lines[5].Start.z));

            var measurements = new MeasurementsDrawing(
            new Coordinate(measureDrawingStartX, measureDrawingStartY),
            new Coordinate(measureDrawingEndX, measureDrawingEndY));
            canvas.Children.Add(measurements);

            string tText = drawSettings.GeometryConverter.GetDisplayString(section.t);
            // Unlike in the hollow sections, the t label is anchored at the line's start point.
            var measurementsTextT = new MeasurementsTextModel(
                canvas,
                measureDrawingStartX,
                measureDrawingStartY,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                tText
            );
            if (section.r1 != 0)
            {
                // The anchor lies one third of the way between Lines[6] and Lines[5], with z and y
                // running in opposite directions as for ri in the hollow sections, and the arrow
                // points up and to the right.
                double measureDrawingStartYR1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z - ((sectionShape.Lines[6].Start.z - sectionShape.Lines[5].Start.z) / 3));
                double measureDrawingStartXR1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.y - ((sectionShape.Lines[5].Start.y - sectionShape.Lines[6].Start.y) / 3));

                var measurementsDrawingR1 = new MeasurementsArrowDrawing(
                    startX: measureDrawingStartXR1, startY: measureDrawingStartYR1,
                    endX: measureDrawingStartXR1 + 7, endY: measureDrawingStartYR1 - 7);
                canvas.Children.Add(measurementsDrawingR1);

                string r1Text = drawSettings.GeometryConverter.GetDisplayString(section.r1);
                var measurementsTextR1 = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXR1 + 5,
                    measureDrawingStartYR1 - 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Bottom,
                    r1Text
                );
            }
            if (section.r2 != 0)
            {
                // A divisor of 1.3 puts z about 77% of the way from Lines[8] toward Lines[7] and y
                // about 77% from Lines[7] toward Lines[8]. This arrow also points up and to the
                // right.
                double measureDrawingStartYR2 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[8].Start.z - ((sectionShape.Lines[8].Start.z - sectionShape.Lines[7].Start.z) / 1.3));
                double measureDrawingStartXR2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[7].Start.y - ((sectionShape.Lines[7].Start.y - sectionShape.Lines[8].Start.y) / 1.3));

                var measurementsDrawingR2 = new MeasurementsArrowDrawing(
                    startX: measureDrawingStartXR2, startY: measureDrawingStartYR2,
                    endX: measureDrawingStartXR2 + 7, endY: measureDrawingStartYR2 - 7);
                canvas.Children.Add(measurementsDrawingR2);

                string r2Text = drawSettings.GeometryConverter.GetDisplayString(section.r2);
                var measurementsTextR2 = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXR2 + 5,
                    measureDrawingStartYR2 - 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Bottom,
                    r2Text
                );
            }
            if (section.r3 != 0)
            {
                // Uses the same 1.3 ratio between Lines[9] and Lines[10], but this arrow and its
                // Top-aligned label go down and to the right.
                double measureDrawingStartYR3 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[9].Start.z - ((sectionShape.Lines[9].Start.z - sectionShape.Lines[10].Start.z) / 1.3));
                double measureDrawingStartXR3 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.y - ((sectionShape.Lines[10].Start.y - sectionShape.Lines[9].Start.y) / 1.3));

                var measurementsDrawingR3 = new MeasurementsArrowDrawing(
                    startX: measureDrawingStartXR3, startY: measureDrawingStartYR3,
                    endX: measureDrawingStartXR3 + 7, endY: measureDrawingStartYR3 + 7);
                canvas.Children.Add(measurementsDrawingR3);

                string r3Text = drawSettings.GeometryConverter.GetDisplayString(section.r3);
                var measurementsTextR3 = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXR3 + 5,
                    measureDrawingStartYR3 + 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Top,
                    r3Text
                );
            }
            if (section.r4 != 0)
            {
                // Dividing by 3.5 moves the anchor about 29% of the gap between Lines[11] and
                // Lines[0]. For example, z values 7 and 0 give 7 - 7 / 3.5 = 5.
                double measureDrawingStartYR4 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[11].Start.z - ((sectionShape.Lines[11].Start.z - sectionShape.Lines[0].Start.z) / 3.5));
                double measureDrawingStartXR4 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[0].Start.y - ((sectionShape.Lines[0].Start.y - sectionShape.Lines[11].Start.y) / 3.5));


                // This is the only arrow in these methods drawn toward smaller x, going 7 left and
                // 7 down. Its label is therefore Right-aligned 5 units left of the anchor.
                var measurementsDrawingR4 = new MeasurementsArrowDrawing(
                    startX: measureDrawingStartXR4, startY: measureDrawingStartYR4,
                    endX: measureDrawingStartXR4 - 7, endY: measureDrawingStartYR4 + 7);
                canvas.Children.Add(measurementsDrawingR4);

                string r4Text = drawSettings.GeometryConverter.GetDisplayString(section.r4);

                var measurementsTextR4 = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXR4 - 5,
                    measureDrawingStartYR4 + 5,
                    TextBlockHorizontalAligment.Right,
                    TextBlockVerticalAligment.Top,
                    r4Text
                );
            }
        }

        /// <summary>
        /// Annotates section with a horizontal tw measurement and a vertical line ending at the
        /// converted MinZ + tf, labelled with tf. It also adds a horizontal b1 measurement, arrows
        /// for r1 and r2, and a slope label for sf, each only when its value is nonzero. Reads
        /// sectionShape.Lines up to index 11.
        /// </summary>
        private void TaperedFlangeChannelMeasurements(
            Canvas canvas,
            TaperedFlangeChannel section,
            Shape sectionShape,
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h), drawSettings.GeometryConverter.GetDisplayString(section.b), canvasDrawingHelpers);

            // Operator precedence applies / 10 only to the converted sum of the z values of
            // Lines[6] and Lines[7], and the result is added to half the canvas height. For
            // example, a converted sum of 40 gives ActualHeight / 2 + 4.
            double measureDrawingStartY = canvas.ActualHeight / 2 + canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[6].Start.z + sectionShape.Lines[7].Start.z)) / 10;
            double measureDrawingEndY = canvas.ActualHeight / 2 + canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.Lines[6].Start.z + sectionShape.Lines[7].Start.z)) / 10;
            // The horizontal line runs from the start y of Lines[6] to that of Lines[1], and its
            // tw label sits one unit past the start.
            double measureDrawingStartX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.y);
            double measureDrawingEndX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            var measurements = new MeasurementsDrawing(
            new Coordinate(measureDrawingStartX, measureDrawingStartY),
            new Coordinate(measureDrawingEndX, measureDrawingEndY));
            canvas.Children.Add(measurements);

            string twText = drawSettings.GeometryConverter.GetDisplayString(section.tw);
            var measurementsText = new MeasurementsTextModel(
                canvas,
                measureDrawingStartX + 1,
                measureDrawingStartY,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                twText
            );

            // x is set b1 in from the shape's largest y before conversion, so MaxY 100 and b1 30
            // give y = 70. With b1 = 0 the line stands at MaxY.
            double measureDrawingStartXB1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY() - section.b1);
            double measureDrawingStartYB1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[11].Start.z);
            // Although named as an X value, this comes from YCoordinateToCanvasCoordinate and
            // serves as the y of the second point. measurementsB1 is therefore vertical, running
            // from the z of Lines[11] to MinZ + tf.
            double measureDrawingEndXB1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ() + section.tf);
            var measurementsB1 = new MeasurementsDrawing(
            new Coordinate(measureDrawingStartXB1, measureDrawingStartYB1),
            new Coordinate(measureDrawingStartXB1, measureDrawingEndXB1));
            canvas.Children.Add(measurementsB1);

            string tfText = drawSettings.GeometryConverter.GetDisplayString(section.tf);
            // The tf label is centred on the vertical line, one unit above its second point.
            var measurementsTextTf = new MeasurementsTextModel(
                canvas,
                measureDrawingStartXB1,
                measureDrawingEndXB1 - 1,
                TextBlockHorizontalAligment.Center,
                TextBlockVerticalAligment.Bottom,
                tfText
            );

            // The check means a b1 of zero draws nothing, since the span from MaxY - b1 to MaxY
            // would have no length.
            if (section.b1 != 0)
            {
                // This horizontal line sits 6 canvas units below the Lines[11] y. It runs from the
                // vertical line's x to the converted MaxY, so its length covers b1 in drawing
                // units.
                double measureDrawingStartXB2Start = measureDrawingStartXB1;
                double measureDrawingStartYB2Start = measureDrawingStartYB1 + 6;

                double measureDrawingStartXB2End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY());
                double measureDrawingStartYB2End = measureDrawingStartYB1 + 6;

                var measurementsB2 = new MeasurementsDrawing(
                new Coordinate(measureDrawingStartXB2Start, measureDrawingStartYB2Start),
                new Coordinate(measureDrawingStartXB2End, measureDrawingStartYB2End));
                canvas.Children.Add(measurementsB2);

                string b1Text = drawSettings.GeometryConverter.GetDisplayString(section.b1);
                // The b1 label is anchored at the MaxY end of that line.
                var measurementsTextB1 = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXB2End,
                    measureDrawingStartYB2End,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Center,
                    b1Text
                );
            }

            if (section.r1 != 0)
            {
                // The anchor lies one third of the way from Lines[8] toward Lines[7] in both z and
                // y, so it falls on the segment between the two start points.
                double measureDrawingStartYR1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[8].Start.z - ((sectionShape.Lines[8].Start.z - sectionShape.Lines[7].Start.z) / 3));
                double measureDrawingStartXR1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[8].Start.y - ((sectionShape.Lines[8].Start.y - sectionShape.Lines[7].Start.y) / 3));

                // This arrow is smaller, 6 units each way, and its label sits 4 right and 2 up
                // from the anchor.
                var measurementsDrawingR1 = new MeasurementsArrowDrawing(
                    startX: measureDrawingStartXR1, startY: measureDrawingStartYR1,
                    endX: measureDrawingStartXR1 + 6, endY: measureDrawingStartYR1 - 6);
                canvas.Children.Add(measurementsDrawingR1);

                string r1Text = drawSettings.GeometryConverter.GetDisplayString(section.r1);
                var measurementsTextR1 = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXR1 + 4,
                    measureDrawingStartYR1 - 2,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Bottom,
                    r1Text
                );
            }
            if (section.r2 != 0)
            {
                // Unlike the other anchors here, this subtracts the converted value from the full
                // canvas height. The z ratio is 1.3, about 77% from Lines[10] toward Lines[9],
                // while y uses one third of the same gap.
                double measureDrawingStartYR2 = canvas.ActualHeight - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.z - ((sectionShape.Lines[10].Start.z - sectionShape.Lines[9].Start.z) / 1.3));
                double measureDrawingStartXR2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[10].Start.y - ((sectionShape.Lines[10].Start.y - sectionShape.Lines[9].Start.y) / 3)));

                var measurementsDrawingR2 = new MeasurementsArrowDrawing(
                    startX: measureDrawingStartXR2, startY: measureDrawingStartYR2,
                    endX: measureDrawingStartXR2 + 7, endY: measureDrawingStartYR2 + 7);
                canvas.Children.Add(measurementsDrawingR2);

                string r2Text = drawSettings.GeometryConverter.GetDisplayString(section.r2);
                var measurementsTextR2 = new MeasurementsTextModel(
                    canvas,
                    measureDrawingStartXR2 + 5,
                    measureDrawingStartYR2 + 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Top,
                    r2Text
                );
            }

            // No line or arrow is drawn here, only a text label. sf is formatted by SlopeConverter
            // instead of GeometryConverter, with true as the second argument.
            if (section.sf != 0)
            {
                var start = sectionShape.Lines[5].Start;
                var end = sectionShape.Lines[4].Start;
                // The label sits at the midpoint of Lines[5].Start and Lines[4].Start. For
                // example, z values 8 and 2 give 8 - 6 / 2 = 5.
                double slopeDrawingStartY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((start.z - (start.z - end.z) / 2));
                double slopeDrawingStartX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((start.y - (start.y - end.y) / 2));
                string slopeText = drawSettings.SlopeConverter.GetDisplayString(section.sf, true);
                var measurementsTextSf = new MeasurementsTextModel(
                    canvas,
                    slopeDrawingStartX,
                    slopeDrawingStartY,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Top,
                    slopeText
                );
            }
        }

        /// <summary>
        /// Annotates section with a vertical tf measurement inside SubShapes[2] and a horizontal tw
        /// measurement inside SubShapes[1]. No step here depends on a value being nonzero.
        /// SubShapes must hold at least three entries.
        /// </summary>
        private void WeldedChannelMeasurements(
            Canvas canvas,
            WeldedChannel section,
            Shape sectionShape,
            SteelDrawSectionSettings drawSettings,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {

            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h), drawSettings.GeometryConverter.GetDisplayString(section.b), canvasDrawingHelpers);

            // The x position lies about 77% of the way across the flange plate SubShapes[2]. The
            // line is vertical, between lines 2 and 4 of SubShapes[2], and so spans the flange
            // plate thickness tf.
            double measureDrawingStartX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].MinY() - (sectionShape.SubShapes[2].MinY() - sectionShape.SubShapes[2].MaxY()) / 1.3);
            double measureDrawingStartY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.SubShapes[2].Lines[2].Start.z));
            double measureDrawingEndX = measureDrawingStartX;
            // End x equals start x, so the line is vertical, and its tf label is centred at the
            // line's second point.
            double measureDrawingEndY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.SubShapes[2].Lines[4].Start.z));
            var measurementsDrawingWidth = new MeasurementsDrawing(
            new Coordinate(measureDrawingStartX, measureDrawingStartY),
            new Coordinate(measureDrawingEndX, measureDrawingEndY));
            canvas.Children.Add(measurementsDrawingWidth);

            string tfText = drawSettings.GeometryConverter.GetDisplayString(section.tf);
            var measurementsTextTf = new MeasurementsTextModel(
                canvas,
                measureDrawingEndX,
                measureDrawingEndY,
                TextBlockHorizontalAligment.Center,
                TextBlockVerticalAligment.Top,
                tfText
            );

            // z lies about 77% of the way from SubShapes[1].Lines[1] toward Lines[0]. Start and
            // end share it, so the tw line is horizontal between the start y of Lines[1] and that
            // of Lines[2].
            double measureDrawingStartYTw = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - ((sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z) / 1.3));
            double measureDrawingStartXTw = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.y);
            double measureDrawingEndYTw = measureDrawingStartYTw;
            double measureDrawingEndXTw = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.y);
            var measurementsDrawingTw = new MeasurementsDrawing(
            new Coordinate(measureDrawingStartXTw, measureDrawingStartYTw),
            new Coordinate(measureDrawingEndXTw, measureDrawingEndYTw));
            canvas.Children.Add(measurementsDrawingTw);

            string twText = drawSettings.GeometryConverter.GetDisplayString(section.tw);
            // The tw label is anchored at the Lines[2] end of the line.
            var measurementsTextTw = new MeasurementsTextModel(
                canvas,
                measureDrawingEndXTw,
                measureDrawingEndYTw,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                twText
            );
        }
    }
}
