/*
 * Adds dimension annotations for channel and I-section profiles to a WPF Canvas, on top of the
 * base height and width marks that ISectionMeasurements draws first. Each method reads corner
 * points from the already-built section Shape by fixed line index (or sub-shape index),
 * interpolates between them in section coordinates, and maps section y to canvas X and section z
 * to canvas Y through CanvasDrawingHelpers. Thickness dimensions become MeasurementsDrawing lines
 * added to canvas.Children, radii become short MeasurementsArrowDrawing arrows, and each value is
 * formatted by the settings' converters and passed to a MeasurementsTextModel built with the same
 * canvas. Radius, b1 and slope annotations are skipped when that section value is zero, so the
 * index layout of the shape must match the section type passed in.
 */
using Newtonsoft.Json.Linq;
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using System.Buffers;
using System.Buffers.Binary;
using System.Buffers.Text;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO.Enumeration;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public partial class DrawingServices
    {
        private void ColdFormedParallelFlangeChannelMeasurements(Canvas canvas, ColdFormedParallelFlangeChannel section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Base Section Measurements
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);

            // t
            var tY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z - (sectionShape.Lines[6].Start.z - sectionShape.Lines[7].Start.z) / 1.3);
            var tX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.y);

            var tX1 = tX;
            var tY1 = tY;

            var tX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            var tY2 = tY1;

            MeasurementsDrawing tMeasurement = new(new Coordinate(tX1, tY1), new Coordinate(tX2, tY2));
            canvas.Children.Add(tMeasurement);
            var tValue = drawSettings.GeometryConverter.GetDisplayString(section.t, false);

            // The label is anchored at the line-6 end, left-aligned and vertically centred on the
            // dimension.
            var tText = new MeasurementsTextModel(canvas, tX1, tY1, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, tValue);

            // ri
            if (section.ri is not 0)
            {
                var riY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z - (sectionShape.Lines[6].Start.z - sectionShape.Lines[5].Start.z) / 1.3);
                var riX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.y - (sectionShape.Lines[6].Start.y - sectionShape.Lines[5].Start.y) / 3);
                // The arrow head is 7 canvas units right of and below the tail in canvas
                // coordinates, and the top-aligned label at +4, +4 starts partway along it.
                MeasurementsArrowDrawing riArrow = new(riX, riY, riX + 7, riY + 7);
                canvas.Children.Add(riArrow);
                var riValue = drawSettings.GeometryConverter.GetDisplayString(section.ri, false);
                var riText = new MeasurementsTextModel(canvas, riX + 4, riY + 4, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Top, riValue);
            }
        }

        /// <summary>
        /// Draws h and b, then horizontal tw, vertical tf and optional r1 and r2 arrows. It indexes
        /// Lines up to 10, so the shape needs at least eleven lines.
        /// </summary>
        private void HotRolledParallelFlangeChannelMeasurements(Canvas canvas, HotRolledParallelFlangeChannel section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Base Section Measurements
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);

            // tw
            var twY = (canvas.ActualHeight / 2) + canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z + sectionShape.Lines[7].Start.z) / 4;
            var twX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.y);

            var twX1 = twX;
            // twY1 evaluates the same expression as twY, so the two values are equal.
            var twY1 = ((canvas.ActualHeight / 2) + canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[6].Start.z + sectionShape.Lines[7].Start.z) / 4);

            var twX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[1].Start.y);
            var twY2 = twY1;

            MeasurementsDrawing twMeasurement = new(new Coordinate(twX1, twY), new Coordinate(twX2, twY2));
            canvas.Children.Add(twMeasurement);
            var twValue = drawSettings.GeometryConverter.GetDisplayString(section.tw, false);

            // The label is shifted one unit right of the line-6 end.
            var twText = new MeasurementsTextModel(canvas, twX1 + 1, twY, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, twValue);

            // tf
            var tfX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY() - (sectionShape.MinY() - sectionShape.MaxY()) / 1.3);
            var tfY1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[2].Start.z);

            var tfX2 = tfX1;
            var tfY2 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[4].Start.z);

            MeasurementsDrawing tfMeasurement = new(new Coordinate(tfX1, tfY1), new Coordinate(tfX2, tfY2));
            canvas.Children.Add(tfMeasurement);
            var tfValue = drawSettings.GeometryConverter.GetDisplayString(section.tf, false);

            // The label hangs below the line-4 end, centred horizontally.
            var tfText = new MeasurementsTextModel(canvas, tfX2, tfY2, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, tfValue);

            // r1 arrow
            if (section.r1 != 0)
            {
                var r1X1 = sectionShape.Lines[7].Start;
                var r1X2 = sectionShape.Lines[8].Start;

                var r1Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(r1X1.z - (r1X1.z - r1X2.z) / 1.3);
                var r1X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(r1X1.y - (r1X1.y - r1X2.y) / 3);

                // This arrow points right and up on the canvas (+7, -7), and the bottom-aligned
                // label at +4, -4 sits above its path.
                MeasurementsArrowDrawing r1Arrow = new(r1X, r1Y, r1X + 7, r1Y - 7);
                canvas.Children.Add(r1Arrow);
                var r1Value = drawSettings.GeometryConverter.GetDisplayString(section.r1, false);
                var r1Text = new MeasurementsTextModel(canvas, r1X + 4, r1Y - 4, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, r1Value);
            }

            // r2 arrow
            if (section.r2 != 0)
            {
                var r2Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.z - (sectionShape.Lines[10].Start.z - sectionShape.Lines[9].Start.z) / 1.3);
                var r2X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.y - (sectionShape.Lines[10].Start.y - sectionShape.Lines[9].Start.y) / 3);
                MeasurementsArrowDrawing r2Arrow = new(r2X, r2Y, r2X + 7, r2Y - 7);
                canvas.Children.Add(r2Arrow);
                var r2Value = drawSettings.GeometryConverter.GetDisplayString(section.r2, false);
                var r2Text = new MeasurementsTextModel(canvas, r2X + 4, r2Y - 4, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, r2Value);
            }
        }
        /// <summary>
        /// Draws h and b, then tw, tf, optional b1, r1, r2 and a slope label. It indexes Lines up
        /// to 18, so the shape needs at least nineteen lines. The tf and b1 positions are scaled
        /// from the section's own values rather than read from flange points.
        /// </summary>
        private void TaperedFlangeISectionMeasurements(Canvas canvas, TaperedFlangeISection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Base Section Measurements
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);

            // tw
            var twY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.z - (sectionShape.Lines[5].Start.z - sectionShape.Lines[4].Start.z) / 1.3);
            var twX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[14].Start.y);

            var twX1 = twX;
            var twY1 = twY;

            var twX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.y);
            var twY2 = twY1;

            MeasurementsDrawing twMeasurement = new(new Coordinate(twX1, twY1), new Coordinate(twX2, twY2));
            canvas.Children.Add(twMeasurement);
            var twValue = drawSettings.GeometryConverter.GetDisplayString(section.tw, false);

            var twText = new MeasurementsTextModel(canvas, twX1 + 1, twY1, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, twValue);

            // tf
            var b1Ratio = section.b1 / section.b;
            // b1Ratio and tfRatio express b1 as a share of the width b and tf as a share of the
            // height h; they scale canvas distances below. Both divide by a section value, so b or
            // h of zero has no finite ratio.
            var tfRatio = section.tf / section.h;

            // tfX1 steps back from the right edge by b1Ratio of the canvas width: with MaxY at
            // canvas 300, MinY at 100 and b1Ratio 0.25, it is 300 - 200 × 0.25 = 250.
            var tfX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY()) - (canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY()) - canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY())) * b1Ratio;
            var tfY1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.z);

            var tfX2 = tfX1;
            var tfY2 = tfY1 + (canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ()) - canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ())) * tfRatio;

            MeasurementsDrawing twMeasurement2 = new(new Coordinate(tfX1, tfY1), new Coordinate(tfX2, tfY2));
            canvas.Children.Add(twMeasurement2);
            var tfValue = drawSettings.GeometryConverter.GetDisplayString(section.tf, false);

            // twMeasurement2 (above) is the tf line. Its label hangs below the lower end, tfY2.
            var tfText = new MeasurementsTextModel(canvas, tfX1, tfY2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Top, tfValue);

            // b1
            if (section.b1 != 0)
            {
                // The b1 dimension shares tfX1 as its left end and sits 6 units above tfY1, so its
                // canvas length equals the b1Ratio share of the width computed for tfX1.
                var b1X1 = tfX1;
                var b1Y1 = tfY1 - 6;

                var b1X2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY());
                var b1Y2 = tfY1 - 6;

                MeasurementsDrawing b1Measurement = new(new Coordinate(b1X1, b1Y1), new Coordinate(b1X2, b1Y2));
                canvas.Children.Add(b1Measurement);
                var b1Value = drawSettings.GeometryConverter.GetDisplayString(section.b1, false);

                // The label sits one unit right of the section's right edge.
                var b1Text = new MeasurementsTextModel(canvas, b1X2 + 1, b1Y2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, b1Value);
            }

            // r1 arrow
            if (section.r1 != 0)
            {
                var r1X1 = sectionShape.Lines[3].Start;
                var r1X2 = sectionShape.Lines[4].Start;

                var r1Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(r1X1.z - (r1X1.z - r1X2.z) / 3);
                var r1X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(r1X1.y - (r1X1.y - r1X2.y) / 1.5);

                // This arrow points left and up (-7, -7), so the label is right-aligned at -4, -4
                // to stay on that side.
                MeasurementsArrowDrawing r1Arrow = new(r1X, r1Y, r1X - 7, r1Y - 7);
                canvas.Children.Add(r1Arrow);
                var r1Value = drawSettings.GeometryConverter.GetDisplayString(section.r1, false);
                var r1Text = new MeasurementsTextModel(canvas, r1X - 4, r1Y - 4, TextBlockHorizontalAligment.Right, TextBlockVerticalAligment.Bottom, r1Value);
            }

            // r2 arrow
            if (section.r2 != 0)
            {
                var r2X1 = sectionShape.Lines[17].Start;
                var r2X2 = sectionShape.Lines[18].Start;

                var r2Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(r2X1.z - (r2X1.z - r2X2.z) / 3);
                var r2X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(r2X1.y - (r2X1.y - r2X2.y) / 1.5);

                // This arrow points right and up (+7, -7), the opposite horizontal direction to
                // r1.
                MeasurementsArrowDrawing r2Arrow = new(r2X, r2Y, r2X + 7, r2Y - 7);
                canvas.Children.Add(r2Arrow);
                var r2Value = drawSettings.GeometryConverter.GetDisplayString(section.r2, false);
                var r2Text = new MeasurementsTextModel(canvas, r2X + 4, r2Y - 4, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, r2Value);
            }

            // sf
            if (section.sf != 0)
            {
                var sfX1 = sectionShape.Lines[6].Start;
                var sfX2 = sectionShape.Lines[7].Start;

                var sfY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sfX1.z - (sfX1.z - sfX2.z) / 2);
                var sfX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sfX1.y - (sfX1.y - sfX2.y) / 2);
                var sfValue = drawSettings.SlopeConverter.GetDisplayString(section.sf, true);
                var sfText = new MeasurementsTextModel(canvas, sfX, sfY, TextBlockHorizontalAligment.Right, TextBlockVerticalAligment.Top, sfValue);
            }
        }

        /// <summary>
        /// Draws h and b, then vertical tf, horizontal tw and optional r1 and r2 arrows. It indexes
        /// Lines up to 18, so the shape needs at least nineteen lines.
        /// </summary>
        private void ParallelFlangeISectionMeasurements(Canvas canvas, ParallelFlangeISection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Base Section Measurements
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);

            // tf
            var tfX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY()) / 1.1;
            var tfY1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[10].Start.z);

            var tfX2 = tfX1;
            var tfY2 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[12].Start.z);

            MeasurementsDrawing tfMeasurement = new(new Coordinate(tfX1, tfY1), new Coordinate(tfX2, tfY2));
            canvas.Children.Add(tfMeasurement);
            var tfValue = drawSettings.GeometryConverter.GetDisplayString(section.tf, false);

            var tf = new MeasurementsTextModel(canvas, tfX2, tfY2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Top, tfValue);

            // tw
            var twY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.z - (sectionShape.Lines[5].Start.z - sectionShape.Lines[4].Start.z) / 1.3);
            var twX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[5].Start.y);

            var twX1 = twX;
            var twY1 = twY;

            var twX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.Lines[14].Start.y);
            var twY2 = twY1;

            MeasurementsDrawing twMeasurement = new(new Coordinate(twX1, twY1), new Coordinate(twX2, twY2));
            canvas.Children.Add(twMeasurement);
            var twValue = drawSettings.GeometryConverter.GetDisplayString(section.tw, false);

            // The label is anchored at the line-14 end, twX2.
            var twText = new MeasurementsTextModel(canvas, twX2, twY2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, twValue);

            // r1 arrow
            if (section.r1 != 0)
            {
                var r1X1 = sectionShape.Lines[3].Start;
                var r1X2 = sectionShape.Lines[4].Start;

                var r1Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(r1X1.z - (r1X1.z - r1X2.z) / 3);
                var r1X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(r1X1.y - (r1X1.y - r1X2.y) / 1.3);

                // This arrow points left and up, with a right-aligned label at -4, -4.
                MeasurementsArrowDrawing r1Arrow = new(r1X, r1Y, r1X - 7, r1Y - 7);
                canvas.Children.Add(r1Arrow);
                var r1Value = drawSettings.GeometryConverter.GetDisplayString(section.r1, false);
                var r1Text = new MeasurementsTextModel(canvas, r1X - 4, r1Y - 4, TextBlockHorizontalAligment.Right, TextBlockVerticalAligment.Bottom, r1Value);
            }

            // r2 arrow
            if (section.r2 != 0)
            {
                var r2X1 = sectionShape.Lines[17].Start;
                var r2X2 = sectionShape.Lines[18].Start;

                var r2Y = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(r2X1.z - (r2X1.z - r2X2.z) / 3);
                var r2X = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(r2X1.y - (r2X1.y - r2X2.y) / 1.3);

                MeasurementsArrowDrawing r2Arrow = new(r2X, r2Y, r2X + 7, r2Y - 7);
                canvas.Children.Add(r2Arrow);
                var r2Value = drawSettings.GeometryConverter.GetDisplayString(section.r2, false);
                var r2Text = new MeasurementsTextModel(canvas, r2X + 4, r2Y - 4, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Bottom, r2Value);
            }
        }

        /// <summary>
        /// Draws h and b, then tf and tw from separate plates in SubShapes rather than from the
        /// top-level Lines. It needs at least three sub-shapes, five lines in sub-shape 2 and three
        /// in sub-shape 1.
        /// </summary>
        private void WeldedISectionMeasurements(Canvas canvas, WeldedISection section, Shape sectionShape, SteelDrawSectionSettings drawSettings, CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Base Section Measurements
            ISectionMeasurements(canvas, section, sectionShape, drawSettings.GeometryConverter.GetDisplayString(section.h, false), drawSettings.GeometryConverter.GetDisplayString(section.b, false), canvasDrawingHelpers);

            // tf
            var tfX1 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY() + (sectionShape.MaxY() - (sectionShape.MinY())) / 1.3);
            var tfY1 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].Lines[2].Start.z);

            var tfX2 = tfX1;
            var tfY2 = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[2].Lines[4].Start.z);

            // twMeasurement and twValue here carry the tf dimension and the tf string.
            MeasurementsDrawing twMeasurement = new(new Coordinate(tfX1, tfY1), new Coordinate(tfX2, tfY2));
            canvas.Children.Add(twMeasurement);
            var twValue = drawSettings.GeometryConverter.GetDisplayString(section.tf, false);

            // The label is pushed 3 units below the lower end and centred horizontally.
            var tfText = new MeasurementsTextModel(canvas, tfX2, tfY2 + 3, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, twValue);

            // tw
            var twY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.z - (sectionShape.SubShapes[1].Lines[1].Start.z - sectionShape.SubShapes[1].Lines[0].Start.z) / 1.3);
            var twX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[1].Start.y);

            var twX1 = twX;
            var twY1 = twY;

            var twX2 = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.SubShapes[1].Lines[2].Start.y);
            var twY2 = twY1;

            MeasurementsDrawing twMeasurement2 = new(new Coordinate(twX1, twY1), new Coordinate(twX2, twY2));
            canvas.Children.Add(twMeasurement2);
            var twValue2 = drawSettings.GeometryConverter.GetDisplayString(section.tw, false);

            // The label is anchored at the line-2 end, left-aligned and vertically centred.
            var twText = new MeasurementsTextModel(canvas, twX2, twY2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, twValue2);
        }
    }
}
