using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public partial class DrawingServices
    {
        /// <summary>
        /// Draws the angle's flange thicknesses and, when non-zero, its three radii on top of the
        /// overall depth and width. It reads Lines[1] to Lines[8], so the shape needs at least nine
        /// lines in the expected order.
        /// </summary>
        private void HotRolledAngleMeasurements(Canvas canvas, HotRolledAngle section,
            Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Overall depth and width go to ISectionMeasurements as display strings; everything
            // below adds only the angle-specific values.
            ISectionMeasurements(canvas, section, sectionShape,
                drawSettings.GeometryConverter.GetDisplayString(section.Depth),
                drawSettings.GeometryConverter.GetDisplayString(section.Width),canvasDrawingHelpers);

            #region Depth

            // Horizontal line at the height midway between the starts of Lines[3] and Lines[4],
            // running in y from Lines[4] to Lines[1]; the end point recomputes the same midpoint
            // so the line stays level.
            double DepthMeasureLineY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(
                (sectionShape.Lines[3].Start.z + sectionShape.Lines[4].Start.z) / 2);
            double DepthMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[4].Start.y);

            double DepthMeasureLineY_End = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(
                (sectionShape.Lines[3].Start.z + sectionShape.Lines[4].Start.z) / 2);
            double DepthMeasureLineX_End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);


            MeasurementsDrawing depthDrawing = new MeasurementsDrawing(
               new Coordinate(DepthMeasureLineX_Start, DepthMeasureLineY),
               new Coordinate(DepthMeasureLineX_End, DepthMeasureLineY_End));
            canvas.Children.Add(depthDrawing);
            // Although the region is named Depth, the label shows VerticalFlangeThickness,
            // anchored at the line's start with Left/Center alignment.
            string depthString = drawSettings.GeometryConverter.GetDisplayString(section.VerticalFlangeThickness);
            MeasurementsTextModel depthMeasuerementTextModel = new MeasurementsTextModel(
                canvas,
                DepthMeasureLineX_Start,
                DepthMeasureLineY,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                depthString);

            #endregion
            #region Width

            double WidthMeasureLineY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(
                sectionShape.Lines[6].Start.z);
            // The x is the sum of the two y values divided by 1.2, not their average: y values 10
            // and 2 give 12 / 1.2 = 10. Start and end share this x, so the line is vertical, from
            // Lines[6] to Lines[8] in z.
            double WidthMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.Lines[6].Start.y + sectionShape.Lines[5].Start.y) / 1.2);

            double WidthMeasureLineY_End = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(
                sectionShape.Lines[8].Start.z);
            double WidthMeasureLineX_End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                (sectionShape.Lines[6].Start.y + sectionShape.Lines[5].Start.y) / 1.2);


            MeasurementsDrawing WidthDrawing = new MeasurementsDrawing(
               new Coordinate(WidthMeasureLineX_Start, WidthMeasureLineY),
               new Coordinate(WidthMeasureLineX_End, WidthMeasureLineY_End));
            canvas.Children.Add(WidthDrawing);
            // Labelled with HoizontalFlangeThickness at the line's start.
            string WidthString = drawSettings.GeometryConverter.GetDisplayString(section.HoizontalFlangeThickness);
            MeasurementsTextModel WidthMeasuerementTextModel = new MeasurementsTextModel(
                canvas, WidthMeasureLineX_Start, WidthMeasureLineY, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, WidthString);

            #endregion
            #region RootFilletRadius

            // Only a radius of exactly zero skips the leader and its label; any other value,
            // negative included, is drawn.
            if (section.RootFilletRadius != 0d)
            {
                // Y is a third of the way from Lines[5] toward Lines[4] in z: with z values 30 and
                // 0, 30 - 30/3 = 20. X is a third of the way from Lines[4] toward Lines[5] in y.
                double Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(
                    sectionShape.Lines[5].Start.z - ((sectionShape.Lines[5].Start.z - sectionShape.Lines[4].Start.z) / 3));
                double X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                    sectionShape.Lines[4].Start.y - ((sectionShape.Lines[4].Start.y - sectionShape.Lines[5].Start.y) / 3));


                // Leader runs 7 canvas units right and 7 up, since WPF canvas y grows downward;
                // the label starts at (X+5, Y-5), just short of the arrow's far end.
                MeasurementsArrowDrawing arrowDrawing = new MeasurementsArrowDrawing(
                    X, Y, X + 7, Y - 7);
                canvas.Children.Add(arrowDrawing);

                string RootFilletString = drawSettings.GeometryConverter.GetDisplayString(section.RootFilletRadius);
                MeasurementsTextModel RootFilletMeasuerementTextModel = new MeasurementsTextModel(
                    canvas, X + 5, Y - 5, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, RootFilletString);

            }


            #endregion
            #region HoizontalFlangeToeRadius

            if (section.HoizontalFlangeToeRadius != 0d)
            {
                // Dividing by 1.3 moves about 77% of the way: z values 13 for Lines[7] and 0 for
                // Lines[6] give 13 - 10 = 3, near Lines[6]. X moves the same share from Lines[6]
                // toward Lines[7].
                double Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(
                   sectionShape.Lines[7].Start.z - ((sectionShape.Lines[7].Start.z - sectionShape.Lines[6].Start.z) / 1.3));
                double X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                    sectionShape.Lines[6].Start.y - ((sectionShape.Lines[6].Start.y - sectionShape.Lines[7].Start.y) / 1.3));


                // Same up-and-right leader and label offsets as the root fillet.
                MeasurementsArrowDrawing arrowDrawing = new MeasurementsArrowDrawing(
                    X, Y, X + 7, Y - 7);
                canvas.Children.Add(arrowDrawing);

                // The variable keeps the RootFilletString name but holds the
                // HoizontalFlangeToeRadius text.
                string RootFilletString = drawSettings.GeometryConverter.GetDisplayString(section.HoizontalFlangeToeRadius);
                MeasurementsTextModel RootFilletMeasuerementTextModel = new MeasurementsTextModel(
                    canvas, X + 5, Y - 5, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, RootFilletString);

            }


            #endregion
            #region VerticalFlangeToeRadius

            if (section.VerticalFlangeToeRadius != 0d)
            {
                // A third of the way from Lines[2] toward Lines[3] in z, and from Lines[3] toward
                // Lines[2] in y.
                double Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(
                    sectionShape.Lines[2].Start.z - ((sectionShape.Lines[2].Start.z - sectionShape.Lines[3].Start.z) / 3));
                double X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                    sectionShape.Lines[3].Start.y - ((sectionShape.Lines[3].Start.y - sectionShape.Lines[2].Start.y) / 3));


                // This leader points down and right, 10 across and 7 down, so its label sits at
                // (X+8, Y+5) with Top alignment to stay below the arrow.
                MeasurementsArrowDrawing arrowDrawing = new MeasurementsArrowDrawing(
                    X, Y, X + 10, Y + 7);
                canvas.Children.Add(arrowDrawing);

                string RootFilletString = drawSettings.GeometryConverter.GetDisplayString(section.VerticalFlangeToeRadius);
                MeasurementsTextModel RootFilletMeasuerementTextModel = new MeasurementsTextModel(
                    canvas, X + 8, Y + 5, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Top, RootFilletString);

            }


            #endregion

        }

        /// <summary>
        /// Draws the overall height through ISectionMeasurements, passing null for the width
        /// because the two flange widths bt and bb are drawn separately. It then adds flange
        /// thicknesses tft and tfb and web thickness tw. It reads SubShapes[0], [1] and [2], so the
        /// shape needs at least three sub-shapes, with five or more lines in [0] and [2].
        /// </summary>
        private void WeldedSinglySymmetricISectionMeasurements(Canvas canvas, WeldedSinglySymmetricISection section,
            Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape,
                drawSettings.GeometryConverter.GetDisplayString(section.h), null, canvasDrawingHelpers);

            #region bt

            // Canvas gap for the bt and bb lines: subtracted from MaxZ's canvas y to move the bt
            // line up, added to MinZ's canvas y to move the bb line down.
            double btOffSet = 18d;

            double btMeasureLinesYCoord =
                canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - btOffSet;

            // Spans SubShapes[2] from Lines[2] to Lines[3] in y, at the fixed height above.
            canvas.Children.Add(
                new MeasurementsDrawing(
                    new Coordinate(
                        canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                            sectionShape.SubShapes[2].Lines[2].Start.y), btMeasureLinesYCoord),
                    new Coordinate(
                        canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                            sectionShape.SubShapes[2].Lines[3].Start.y), btMeasureLinesYCoord)));

            // The label is centred on the whole shape's horizontal midpoint (MaxY/2 + MinY/2), not
            // on the ends of the bt line.
            MeasurementsTextModel btTopMeasuerementTextModel = new MeasurementsTextModel(
                canvas, canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.MaxY() / 2) + (sectionShape.MinY() / 2)), btMeasureLinesYCoord,
                TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom,
                drawSettings.GeometryConverter.GetDisplayString(section.bt));

            #endregion

            #region bb

            // Mirrors bt below the section: the line spans SubShapes[0] from Lines[1] to Lines[4],
            // and its label uses Top alignment.
            double bbMeasureLinesYCoord =
                canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ()) + btOffSet;

            canvas.Children.Add(
                new MeasurementsDrawing(
                    new Coordinate(
                        canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                            sectionShape.SubShapes[0].Lines[1].Start.y), bbMeasureLinesYCoord),
                    new Coordinate(
                        canvasDrawingHelpers.XCoordinateToCanvasCoordinate(
                            sectionShape.SubShapes[0].Lines[4].Start.y), bbMeasureLinesYCoord)));

            MeasurementsTextModel bbTopMeasuerementTextModel = new MeasurementsTextModel(
                canvas, canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.MaxY() / 2) + (sectionShape.MinY() / 2)), bbMeasureLinesYCoord,
                TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top,
                drawSettings.GeometryConverter.GetDisplayString(section.bb));


            #endregion

            #region tft

            // The x is 1/1.3, about 77%, of the way from SubShapes[2].Lines[2] toward Lines[4]: y
            // values 0 and 130 give 0 + 130/1.3 = 100. The line is vertical, from Lines[2]'s z to
            // Lines[4]'s z.
            double tftMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].Lines[2].Start.y + ((sectionShape.SubShapes[2].Lines[4].Start.y - sectionShape.SubShapes[2].Lines[2].Start.y)/1.3));
            double tftMeasureLineY_Start = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].Lines[2].Start.z);
            double tftMeasureLineX_End = tftMeasureLineX_Start;
            double tftMeasureLineY_End = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].Lines[4].Start.z);


            MeasurementsDrawing tftDrawing = new MeasurementsDrawing(
                new Coordinate(tftMeasureLineX_Start, tftMeasureLineY_Start),
                new Coordinate(tftMeasureLineX_End, tftMeasureLineY_End));
            canvas.Children.Add(tftDrawing);
            string tftString = drawSettings.GeometryConverter.GetDisplayString(section.tft);
            // Label is 3 canvas units below the line's end, Top-aligned.
            MeasurementsTextModel tftMeasuerementTextModel = new MeasurementsTextModel(
                canvas, tftMeasureLineX_End, tftMeasureLineY_End + 3, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, tftString);

            #endregion

            #region tfb

            // Same 77% placement across SubShapes[0], from Lines[0] toward Lines[4]; the vertical
            // line spans Lines[0] to Lines[1] in z.
            double tfbMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.y + ((sectionShape.SubShapes[0].Lines[4].Start.y - sectionShape.SubShapes[0].Lines[0].Start.y) / 1.3));
            double tfbMeasureLineY_Start = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.z);
            double tfbMeasureLineX_End = tfbMeasureLineX_Start;
            double tfbMeasureLineY_End = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.z);


            MeasurementsDrawing tfbDrawing = new MeasurementsDrawing(
                new Coordinate(tfbMeasureLineX_Start, tfbMeasureLineY_Start),
                new Coordinate(tfbMeasureLineX_End, tfbMeasureLineY_End));
            canvas.Children.Add(tfbDrawing);
            string tfbString = drawSettings.GeometryConverter.GetDisplayString(section.tfb);
            // Uses the same +3 offset as tft but Bottom alignment.
            MeasurementsTextModel tfbMeasuerementTextModel = new MeasurementsTextModel(
                canvas, tfbMeasureLineX_End, tfbMeasureLineY_End + 3, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, tfbString);


            #endregion

            #region tw

            double twMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.y);
            // Height is 77% of the way from SubShapes[1].Lines[1] toward Lines[0] in z; the
            // horizontal line spans Lines[1] to Lines[2] in y.
            double twMeasureLineY_Start = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - ((sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z) / 1.3));
            double twMeasureLineX_End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.y);
            double twMeasureLineY_End = twMeasureLineY_Start;


            MeasurementsDrawing twDrawing = new MeasurementsDrawing(
                new Coordinate(twMeasureLineX_Start, twMeasureLineY_Start),
                new Coordinate(twMeasureLineX_End, twMeasureLineY_End));
            canvas.Children.Add(twDrawing);
            string twString = drawSettings.GeometryConverter.GetDisplayString(section.tw);
            // Label is anchored at the line's end with Left/Center alignment.
            MeasurementsTextModel twMeasuerementTextModel = new MeasurementsTextModel(
                canvas, twMeasureLineX_End, twMeasureLineY_End, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, twString);

            #endregion
        }

        /// <summary>
        /// Draws all HSQH dimensions directly, without ISectionMeasurements: height, both flange
        /// widths, both flange thicknesses, web thickness and bottom-left flange width. It indexes
        /// SubShapes[0] to [3], so the shape needs at least four sub-shapes, and SubShapes[0] needs
        /// six lines.
        /// </summary>
        private void HSQHMeasurements(Canvas canvas, HSQHSection section, Shape sectionShape,
            SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            #region Height

            // Canvas gap for the height line and both flange-width lines; half of it offsets the
            // top flange thickness line.
            double measureOffset = 18d;

            // YMeasureLineY holds a canvas x (MinY converted, then moved 18 units left), and the
            // two ...X_ variables hold canvas y values. The Coordinate calls pass them in x, y
            // order, giving a vertical line from SubShapes[0].Lines[0].End's z up to MaxZ.
            double YMeasureLineY = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY()) - measureOffset;
            double YMeasureLineX_Start = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].End.z);

            double YMeasureLineY_End = YMeasureLineY;
            double YMeasureLineX_End = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ());

            canvas.Children.Add(
                new MeasurementsDrawing(new Coordinate(YMeasureLineY, YMeasureLineX_Start),
                    new Coordinate(YMeasureLineY_End, YMeasureLineX_End)));
            // Label is anchored on the line at the canvas y of the midpoint between MaxZ and
            // SubShapes[0].Lines[0].End.z.
            MeasurementsTextModel YMeasuerementTextModel = new MeasurementsTextModel(
                canvas, YMeasureLineY,
                canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.MaxZ() / 2) +
                                   (sectionShape.SubShapes[0].Lines[0].End.z / 2)),
                TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom,
                drawSettings.GeometryConverter.GetDisplayString(section.Height));

            // RotateTransform's centre is relative to the text block, so the model's Position is
            // subtracted from the anchor point. The block then turns 90 degrees counter-clockwise
            // about that point to run along the vertical line. The midpoint expression repeats the
            // one above and must stay identical to it.
            YMeasuerementTextModel.textBlock.RenderTransform = new RotateTransform(
                -90, YMeasureLineY - YMeasuerementTextModel.Position.y,
                canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.MaxZ() / 2) +
                               (sectionShape.SubShapes[0].Lines[0].End.z / 2)) - YMeasuerementTextModel.Position.z);

            #endregion

            #region BottomFlangeWidth

            // Placed 18 units below MinZ's canvas y, spanning SubShapes[0].Lines[5] from start to
            // end; the label is centred on the whole shape's horizontal midpoint.
            double xBMeasureLineY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ()) + measureOffset;

            double xBMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[5].Start.y);

            double xBMeasureLineY_End = xBMeasureLineY;
            double xBMeasureLineX_End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[5].End.y);


            canvas.Children.Add(
                new MeasurementsDrawing(new Coordinate(xBMeasureLineX_Start, xBMeasureLineY),
                    new Coordinate(xBMeasureLineX_End, xBMeasureLineY_End)));
            MeasurementsTextModel xBMeasuerementTextModel = new MeasurementsTextModel(
                canvas,
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.MaxY() / 2) +
                                   (sectionShape.MinY() / 2)), xBMeasureLineY, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top,
                drawSettings.GeometryConverter.GetDisplayString(section.BottomFlangeWidth));

            #endregion

            #region TopFlangeWidth

            // Placed 18 units above MaxZ's canvas y, from SubShapes[2]'s smallest y to
            // SubShapes[3]'s largest; the label is centred on SubShapes[1]'s horizontal midpoint.
            double xTMeasureLineY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - measureOffset;

            double xTMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].MinY());

            double xTMeasureLineY_End = xTMeasureLineY;
            double xTMeasureLineX_End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].MaxY());


            canvas.Children.Add(
                new MeasurementsDrawing(new Coordinate(xTMeasureLineX_Start, xTMeasureLineY),
                    new Coordinate(xTMeasureLineX_End, xTMeasureLineY_End)));

            MeasurementsTextModel xTMeasuerementTextModel = new MeasurementsTextModel(
                canvas,
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.SubShapes[1].MaxY() / 2) +
                                   (sectionShape.SubShapes[1].MinY() / 2)), xTMeasureLineY, TextBlockHorizontalAligment.Center,
                TextBlockVerticalAligment.Bottom,
                drawSettings.GeometryConverter.GetDisplayString(section.TopFlangeWidth));

            #endregion

            #region TopFlange

            double tfMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[2].Start.y) + measureOffset/2;
            double tfMeasureLineY_Start = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.z);
            double tfMeasureLineX_End = tfMeasureLineX_Start;
            double tfMeasureLineY_End = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[0].Start.z);
            
            
            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(tfMeasureLineX_Start,tfMeasureLineY_Start),new Coordinate(tfMeasureLineX_End,tfMeasureLineY_End)));
            string tfString = drawSettings.GeometryConverter.GetDisplayString(section.TopFlangeThickness);
            MeasurementsTextModel tfMeasuerementTextModel = new MeasurementsTextModel(
                canvas, tfMeasureLineX_End + 2, tfMeasureLineY_End / 2 + tfMeasureLineY_Start / 2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, tfString);

            #endregion

            #region webThickness

            
            double twMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[1].Start.y);
            // Height is 30% of the way from SubShapes[3].Lines[0] toward Lines[1] in z: z values 0
            // and 200 give 60. The horizontal line spans Lines[1] to Lines[3] in y.
            double twMeasureLineY_Start = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[0].Start.z + ((sectionShape.SubShapes[3].Lines[1].Start.z - sectionShape.SubShapes[3].Lines[0].Start.z)*0.3));
            double twMeasureLineX_End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[3].Start.y);
            double twMeasureLineY_End = twMeasureLineY_Start;

            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(twMeasureLineX_Start, twMeasureLineY_Start), new Coordinate(twMeasureLineX_End, twMeasureLineY_End)));
            string twString =drawSettings.GeometryConverter.GetDisplayString(section.WebThickness);
            // Label is anchored at the line's end with Left/Center alignment.
            MeasurementsTextModel twMeasuerementTextModel = new MeasurementsTextModel(
                canvas, twMeasureLineX_End, twMeasureLineY_End, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, twString);


            #endregion

            #region BottomFlange

            double bfMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[5].Start.y) + 5;
            double bfMeasureLineY_Start = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.z);
            double bfMeasureLineX_End = bfMeasureLineX_Start;
            double bfMeasureLineY_End = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.z);


            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(bfMeasureLineX_Start, bfMeasureLineY_Start), new Coordinate(bfMeasureLineX_End, bfMeasureLineY_End)));
            string bfString = drawSettings.GeometryConverter.GetDisplayString(section.BottomFlangeThickness);
            MeasurementsTextModel bfdMeasuerementTextModel = new MeasurementsTextModel(
                canvas, bfMeasureLineX_End + 2, bfMeasureLineY_End / 2 + bfMeasureLineY_Start / 2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, bfString);
            

            #endregion

            #region BottomLeftFlangeWidth
            double bbfMeasureLineY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.z) - 5;

            double bbfMeasureLineX_Start = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.y);

            double bbfMeasureLineY_End = bbfMeasureLineY;
            double bbfMeasureLineX_End = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[2].Start.y);


            canvas.Children.Add(new MeasurementsDrawing(new Coordinate(bbfMeasureLineX_Start, bbfMeasureLineY), new Coordinate(bbfMeasureLineX_End, bbfMeasureLineY_End)));
            string bbfString = drawSettings.GeometryConverter.GetDisplayString(section.BottomLeftFlangeWidth);
            MeasurementsTextModel bbfMeasuerementTextModel = new MeasurementsTextModel(
                canvas, bbfMeasureLineX_End, bbfMeasureLineY_End, TextBlockHorizontalAligment.Right, TextBlockVerticalAligment.Bottom, bbfString);



            #endregion
        }
    }
}
