/*
 * Adds dimension lines and value labels to a WPF Canvas for an HSQ section, round and flat bars,
 * and several hollow sections, as part of the DrawingServices class. Each method reads points from
 * fixed indices in the section Shape's Lines and SubShapes and turns model y/z values into canvas
 * positions through CanvasDrawingHelpers. It then adds MeasurementsDrawing or
 * MeasurementsArrowDrawing elements to canvas.Children and builds MeasurementsTextModel labels
 * whose text comes from drawSettings.GeometryConverter. Every method except the HSQ one first
 * hands its overall size labels to ISectionMeasurements and then adds thickness and radius
 * dimensions on top. The shape passed in must have the line and sub-shape layout these indices
 * assume, or the lookups fail.
 */
using Exceptionless.Models.Data;
using Microsoft.Win32;
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Services;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public partial class DrawingServices
    {
        /// <summary>
        /// Draws six dimensions for an HSQ section: overall height beside the shape, bottom and top
        /// widths, and the top flange, web and bottom flange thicknesses. Positions come from
        /// SubShapes 0 to 3 of the shape, so the method depends on how the HSQ shape is assembled.
        /// The labels show the section's stored property values, not lengths measured from the
        /// drawn lines.
        /// </summary>
        private void HSQMeasurements(Canvas canvas, HSQSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Gap in canvas units between the shape outline and the height and width dimension
            // lines. Half of it (9) is also the sideways shift of the top flange thickness line.
            double measurementOffset = 18;
            // HEIGHT
            double x = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY()) - measurementOffset;
            // The height line sits one offset to the left of the canvas X of the shape's minimum
            // y. It runs from the end z of the first line of sub-shape 0 to the shape's maximum z,
            // both converted to canvas Y.
            canvas.Children.Add(new MeasurementsDrawing(
                    new Coordinate(x, canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].End.z)),
                    new Coordinate(x, canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()))
            ));

            // The label is anchored on the height line at the canvas Y of the midpoint of those
            // two z values; for example, z values 0 and 200 give model z 100.
            MeasurementsTextModel height = new(
                canvas,
                x,
                canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.MaxZ() / 2) + (sectionShape.SubShapes[0].Lines[0].End.z / 2)),
                TextBlockHorizontalAligment.Center,
                TextBlockVerticalAligment.Bottom,
                drawSettings.GeometryConverter.GetDisplayString(section.Height, false)
            );
            // Rotates the label by -90 so it reads along the vertical line. The pivot is given in
            // the label's own coordinates, so the label's Position.y and Position.z are subtracted
            // from the anchor's canvas x and y.
            height.textBlock.RenderTransform = new RotateTransform(-90, x - height.Position.y, canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.MaxZ() / 2) + (sectionShape.SubShapes[0].Lines[0].End.z / 2)) - height.Position.z);

            // BOTTOM WIDTH
            double y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ()) + measurementOffset;
            canvas.Children.Add(new MeasurementsDrawing(
                    new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[5].Start.y), y),
                    new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[5].End.y), y)
            ));

            // Centred at the midpoint of the shape's overall minimum and maximum y, with the text
            // top-aligned to the line's height.
            MeasurementsTextModel width = new(
                canvas,
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.MaxY() / 2) + (sectionShape.MinY() / 2)),
                y,
                TextBlockHorizontalAligment.Center, 
                TextBlockVerticalAligment.Top,
                drawSettings.GeometryConverter.GetDisplayString(section.BottomFlangeWidth, false)
            );

            // TOP WIDTH
            double k = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - measurementOffset;
            // The top width spans from the smallest y of sub-shape 2 to the largest y of sub-shape
            // 3. The offset is subtracted from the canvas Y of the maximum z, the opposite of the
            // bottom width's shift.
            canvas.Children.Add(new MeasurementsDrawing(
                    new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].MinY()), k),
                    new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].MaxY()), k)
            ));

            // Uses the same horizontal centre as the bottom width label, but with bottom
            // alignment.
            MeasurementsTextModel dimWidth = new(
                canvas,
                canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.MaxY() / 2) + (sectionShape.MinY() / 2)),
                k,
                TextBlockHorizontalAligment.Center,
                TextBlockVerticalAligment.Bottom,
                drawSettings.GeometryConverter.GetDisplayString(section.TopFlangeWidth, false)
            );

            // TOP FLANGE THICKNESS

            double lilXTopFlangeThickness = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[2].Start.y) + (measurementOffset / 2);
            double lilYTopFlangeThickness = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.z);
            // Giving both ends the same x keeps the thickness line vertical.
            double bigXTopFlangeThickness = lilXTopFlangeThickness;
            double bigYTopFlangeThickness = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[0].Start.z);

            MeasurementsDrawing dimTopFlangeThickness = new MeasurementsDrawing(
                    new Coordinate(lilXTopFlangeThickness, lilYTopFlangeThickness),
                    new Coordinate(bigXTopFlangeThickness, bigYTopFlangeThickness)
            );
            canvas.Children.Add(dimTopFlangeThickness);

            // Formats the stored TopFlangeThickness with false as the second argument, as every
            // label in this file does.
            string dimStrTopFlangeThickness = drawSettings.GeometryConverter.GetDisplayString(section.TopFlangeThickness, false);

            // The instance is not stored, so any effect it has on the canvas happens in its
            // constructor. It is placed 2 units right of the line at the average of the line's two
            // canvas Y values, and left-aligned so the text starts beside the line.
            new MeasurementsTextModel(
                canvas,
                bigXTopFlangeThickness+2,
                bigYTopFlangeThickness/2 + lilYTopFlangeThickness/2,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                dimStrTopFlangeThickness
            );

            // WEB THICKNESS

            double lilXWebThickness = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[0].Start.z + (sectionShape.SubShapes[3].Lines[1].Start.z - sectionShape.SubShapes[3].Lines[0].Start.z) * 0.3);
            double lilYWebThickness = lilXWebThickness;
            double bigXWebThickness = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[1].Start.y);
            double bigYWebThickness = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[3].Lines[3].Start.y);
            
            // Coordinates are (x, y) on the canvas, which is why bigX is paired with lilX and bigY
            // with lilY.
            MeasurementsDrawing dimWebThickness = new MeasurementsDrawing(
                    new Coordinate(bigXWebThickness, lilXWebThickness),
                    new Coordinate(bigYWebThickness, lilYWebThickness)
            );
            canvas.Children.Add(dimWebThickness);

            string dimStrWebThickness = drawSettings.GeometryConverter.GetDisplayString(section.WebThickness, false);
            // The label starts at the line's second end, at the line's height, left-aligned.
            new MeasurementsTextModel(
                canvas,
                bigYWebThickness,
                lilYWebThickness,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                dimStrWebThickness
            );

            // BOTTOM FLANGE THICKNESS

            double lilXBotFlangeThickness = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[5].Start.y) + 5;
            double lilYBotFlangeThickness = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.z);
            double bigXBotFlangeThickness = lilXBotFlangeThickness;
            double bigYBotFlangeThickness = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.z);

            MeasurementsDrawing dimBotFlangeThickness = new (
                    new Coordinate(lilXBotFlangeThickness, lilYBotFlangeThickness),
                    new Coordinate(bigXBotFlangeThickness, bigYBotFlangeThickness)
            );
            canvas.Children.Add(dimBotFlangeThickness);

            string dimStrBotFlangeThickness = drawSettings.GeometryConverter.GetDisplayString(section.BottomFlangeThickness, false);

            // Uses the same placement as the top flange label: 2 units right of the line, at its
            // vertical midpoint.
            new MeasurementsTextModel(
                canvas,
                bigXBotFlangeThickness + 2,
                bigYBotFlangeThickness / 2 + lilYBotFlangeThickness / 2,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                dimStrBotFlangeThickness
            );
        }
        
        /// <summary>
        /// Passes only the diameter d, in the second label slot; the first slot gets null, and
        /// ISectionMeasurements decides what null means there.
        /// </summary>
        private void RoundBarMeasurements(Canvas canvas, RoundBar section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape, null, drawSettings.GeometryConverter.GetDisplayString(section.d, false), canvasDrawingHelpers);
        }
        
        /// <summary>
        /// Puts thickness t in the first label slot and width b in the second.
        /// </summary>
        private void FlatBarMeasurements(Canvas canvas, FlatBar section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(
                canvas, 
                section, 
                sectionShape, 
                drawSettings.GeometryConverter.GetDisplayString(section.t, false), 
                drawSettings.GeometryConverter.GetDisplayString(section.b, false), 
                canvasDrawingHelpers
            );
        }

        /// <summary>
        /// Draws the common dimensions with d, then adds a short line across the tube wall labelled
        /// with t.
        /// </summary>
        private void HotRolledCircularHollowSectionMeasurements(Canvas canvas, HotRolledCircularHollowSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape, null, drawSettings.GeometryConverter.GetDisplayString(section.d, false), canvasDrawingHelpers);
            // Math.Sin and Math.Cos take this value as radians.
            double angle = 45;
            double yOuter = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[3].Start.z * Math.Sin(angle));
            double xOuter = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[3].Start.y - sectionShape.Lines[3].Start.z * Math.Cos(angle));

            double yInner = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[3].Start.z * Math.Sin(angle));
            double xInner = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[3].Start.y - sectionShape.SubShapes[0].Lines[3].Start.z * Math.Cos(angle));

            MeasurementsDrawing md = new(
                new(xOuter, yOuter),
                new(xInner, yInner)
            );
            canvas.Children.Add(md);

            string thicknessText = drawSettings.GeometryConverter.GetDisplayString(section.t, false);

            // The thickness label is anchored at the outer end of the line, left- and top-aligned.
            MeasurementsTextModel thicknessTextModel = new MeasurementsTextModel(
                canvas,
                xOuter,
                yOuter,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Top,
                thicknessText
            );
        }

        /// <summary>
        /// Passes h for both label slots, then adds a horizontal wall thickness line built from
        /// sub-shape 1.
        /// </summary>
        private void WeldedSquareHollowSectionMeasurements(Canvas canvas, WeldedSquareHollowSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.h, false), canvasDrawingHelpers);

            double yMin = canvas.ActualHeight/2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z) ;
            double yMax = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z);

            double xMin = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.y);
            double xMax = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.y);

            MeasurementsDrawing md = new(
                new(xMin, yMin),
                new(xMax, yMax)
            );
            canvas.Children.Add(md);

            string smTextWeb = drawSettings.GeometryConverter.GetDisplayString(section.t, false);

            // The t label is anchored at the xMax end, left-aligned and vertically centred on the
            // line.
            MeasurementsTextModel MTWeb = new MeasurementsTextModel(
                canvas,
                xMax,
                yMax,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                smTextWeb
            );
        }

        /// <summary>
        /// Draws the h and b labels and a wall thickness line from the outer outline to sub-shape
        /// 0. When ri is not zero, it also adds an inner radius arrow with its label.
        /// </summary>
        private void ColdFormedSquareHollowSectionMeasurements(Canvas canvas, ColdFormedSquareHollowSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);

            double yMin = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);
            double yMax = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);

            double xMin = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            double xMax = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.y);

            MeasurementsDrawing md = new(
                new(xMin, yMin),
                new(xMax, yMax)
            );
            canvas.Children.Add(md);

            string smTextWeb = drawSettings.GeometryConverter.GetDisplayString(section.t, false);

            MeasurementsTextModel MTWeb = new(
                canvas,
                xMax,
                yMax,
                TextBlockHorizontalAligment.Left,
                TextBlockVerticalAligment.Center,
                smTextWeb
            );
            //ri Dimension
            if (section.ri != 0)
            {
                double yMin0 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[7].Start.z - (sectionShape.SubShapes[0].Lines[7].Start.z - sectionShape.SubShapes[0].Lines[0].Start.z) / 3);
                double xMin0 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.y - (sectionShape.SubShapes[0].Lines[0].Start.y - sectionShape.SubShapes[0].Lines[7].Start.y) / 3);

                // The arrow runs to a point 7 units right and 7 units up on the canvas, since WPF
                // canvas Y grows downward.
                MeasurementsArrowDrawing ri = new(
                        xMin0,
                        yMin0,
                        xMin0 + 7,
                        yMin0 - 7
                    );

                canvas.Children.Add(ri);

                string smRi = drawSettings.GeometryConverter.GetDisplayString(section.ri, false);
                
                // The radius text starts 5 units right of and 5 units above the arrow's start,
                // bottom-aligned so it sits over that point.
                new MeasurementsTextModel(
                    canvas,
                    xMin0 + 5,
                    yMin0 - 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Bottom,
                    smRi
                );
            }
            
        }

        /// <summary>
        /// Builds the same dimensions as the cold-formed method, plus an outer radius arrow when ro
        /// is non-zero.
        /// </summary>
        private void HotRolledSquareHollowSectionMeasurements(Canvas canvas, HotRolledSquareHollowSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);
            double yMin = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);
            double yMax = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.z - sectionShape.Lines[0].Start.z);

            double xMin = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            double xMax = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[1].Start.y);

            MeasurementsDrawing md = new(
                new(xMin, yMin),
                new(xMax, yMax)
            );
            canvas.Children.Add(md);

            string smTextTw = drawSettings.GeometryConverter.GetDisplayString(section.t, false);

            MeasurementsTextModel smMTTw = new(
            canvas,
            xMax,
            yMax,
            TextBlockHorizontalAligment.Left,
            TextBlockVerticalAligment.Center,
            smTextTw
        );
            //ri Dimension
            if (section.ri != 0)
            {
                double yMin0 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[7].Start.z - (sectionShape.SubShapes[0].Lines[7].Start.z - sectionShape.SubShapes[0].Lines[0].Start.z) / 3);
                double xMin0 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[0].Lines[0].Start.y - (sectionShape.SubShapes[0].Lines[0].Start.y - sectionShape.SubShapes[0].Lines[7].Start.y) / 3);

                // Points 7 units right and 7 units up from the start point.
                MeasurementsArrowDrawing ri = new(
                        xMin0,
                        yMin0,
                        xMin0 + 7,
                        yMin0 - 7
                    );

                canvas.Children.Add(ri);

                string smRi = drawSettings.GeometryConverter.GetDisplayString(section.ri, false);

                new MeasurementsTextModel(
                    canvas,
                    xMin0 + 5,
                    yMin0 - 5,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Bottom,
                    smRi
                );
            }
            //ro Dimension
            if (section.ro != 0)
            {
                double yMin0 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.z - (sectionShape.Lines[5].Start.z - sectionShape.Lines[6].Start.z) / 1.3);
                double xMin0 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.y - (sectionShape.Lines[6].Start.y - sectionShape.Lines[5].Start.y) / 1.3);

                // This arrow goes 7 units right and 7 units down, mirroring the ri arrow
                // vertically.
                MeasurementsArrowDrawing ro = new(
                        xMin0,
                        yMin0,
                        xMin0 + 7,
                        yMin0 + 7
                    );

                canvas.Children.Add(ro);

                string smRo = drawSettings.GeometryConverter.GetDisplayString(section.ro, false);

                // The ro label sits 5 units right of and 7 units below the arrow's start,
                // top-aligned so it hangs beneath that point.
                new MeasurementsTextModel(
                    canvas,
                    xMin0 + 5,
                    yMin0 + 7,
                    TextBlockHorizontalAligment.Left,
                    TextBlockVerticalAligment.Top,
                    smRo
                );
            }
        }

        /// <summary>
        /// Draws the h and b labels and a single wall thickness line on sub-shape 1, built the same
        /// way as in the welded square method.
        /// </summary>
        private void WeldedRectangularHollowSectionMeasurements(Canvas canvas, WeldedRectangularHollowSection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);

            // Both ends share this value, so the line is horizontal, and it depends on the
            // canvas's ActualHeight.
            double yMinTransWeb = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z);
            double yMaxTransWeb = canvas.ActualHeight / 2 - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z);

            double xMinTransWeb = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.y);
            double xMaxTransWeb = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.y);

            MeasurementsDrawing transverserWebThicknessNo1 = new(
                new(xMinTransWeb, yMinTransWeb),
                new(xMaxTransWeb, yMaxTransWeb)
            );
            canvas.Children.Add(transverserWebThicknessNo1);

            string tWebStrNo1 = drawSettings.GeometryConverter.GetDisplayString(section.t, false);

            // The t label is anchored at the line's xMax end, left-aligned and vertically centred.
            MeasurementsTextModel transverseWebThicknessLabelNo1 = new(
                canvas, 
                xMaxTransWeb, 
                yMaxTransWeb, 
                TextBlockHorizontalAligment.Left, 
                TextBlockVerticalAligment.Center, 
                tWebStrNo1
            );
        }
    }

}
