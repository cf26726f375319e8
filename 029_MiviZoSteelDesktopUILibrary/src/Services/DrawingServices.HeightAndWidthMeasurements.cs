/*
 * Adds height and width dimension lines with their labels to a section drawing. It converts the
 * shape's extents to canvas positions through a CanvasDrawingHelpers built for the same canvas.
 * The shape's Y extent is drawn horizontally and its Z extent vertically.
 */
using MiviZo.Steel.DesktopUI.Library.Drawings.Measurement;
using MiviZo.Steel.DesktopUI.Library.Enums;
using MiviZo.Steel.DesktopUI.Library.Helpers;
using MiviZo.Steel.Library.Data;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using System.Windows.Controls;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.Properties;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public partial class DrawingServices
    {
        private void ISectionMeasurements(
            Canvas canvas,
            ISection steelSection,
            Shape sectionShape,
            string heightText,
            string widthText,
            CanvasDrawingHelpers canvasDrawingHelpers)
        {
            // Gap in canvas units between the section outline and each dimension line.
            double sectiontextMargin = 18;

            if (widthText != null)
            {
                double sectionWidthMeasurementPositionY = canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()) - sectiontextMargin;

                canvas.Children.Add(new MeasurementsDrawing
                    (new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY()), sectionWidthMeasurementPositionY),
                    new Coordinate(canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MaxY()), sectionWidthMeasurementPositionY)));

                MeasurementsTextModel sectionDimensionsW = new MeasurementsTextModel
                    (canvas,
                    canvasDrawingHelpers.XCoordinateToCanvasCoordinate((sectionShape.MaxY() / 2) + (sectionShape.MinY() / 2)),
                    sectionWidthMeasurementPositionY,
                    TextBlockHorizontalAligment.Center,
                    TextBlockVerticalAligment.Bottom,
                    widthText);
            }
            if (heightText != null)
            {
                // The height line sits 18 units left of the shape's left edge and runs between the
                // mapped MinZ and MaxZ.
                double sectionHeightMeasurementPositionX = canvasDrawingHelpers.XCoordinateToCanvasCoordinate(sectionShape.MinY()) - sectiontextMargin;

                canvas.Children.Add(new MeasurementsDrawing
                    (new Coordinate(sectionHeightMeasurementPositionX, canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MinZ())),
                    new Coordinate(sectionHeightMeasurementPositionX, canvasDrawingHelpers.YCoordinateToCanvasCoordinate(sectionShape.MaxZ()))));

                MeasurementsTextModel sectionDimensionsH = new MeasurementsTextModel
                    (canvas,
                    sectionHeightMeasurementPositionX,
                    canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.MaxZ() / 2) + (sectionShape.MinZ() / 2)),
                    TextBlockHorizontalAligment.Center,
                    TextBlockVerticalAligment.Bottom,
                    heightText);
                // The label is turned -90 degrees to read along the vertical line. The rotation
                // centre is given in the text block's own coordinates, so the block's position is
                // subtracted from the canvas point at the line's midpoint, and the label pivots
                // around that point.
                sectionDimensionsH.textBlock.RenderTransform = new RotateTransform(-90,
                    sectionHeightMeasurementPositionX - sectionDimensionsH.Position.y,
                    canvasDrawingHelpers.YCoordinateToCanvasCoordinate((sectionShape.MaxZ() / 2) + (sectionShape.MinZ() / 2)) - sectionDimensionsH.Position.z);
            }
        }
    }
}
