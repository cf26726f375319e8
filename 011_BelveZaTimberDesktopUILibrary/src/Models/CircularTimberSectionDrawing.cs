/*
 * Draws a circular timber section on a canvas. The outline is two ArcLine halves meeting at the
 * left and right ends of the diameter, and the glulam and LVL hatch lines are straight chords
 * across that outline. The constructor rejects sections that are not CircularTimberSection. The
 * cast it keeps supplies the diameter for scaling and for the dimension drawn beside the section.
 * The shape methods work from the combined y and z range of whatever lines they receive.
 */
using System.Windows.Controls;
using BelveZa.Timber.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Enums;
using BelveZa.Timber.DesktopUI.Library.Helpers;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.DesktopUI.Library.Models
{
    internal class CircularTimberSectionDrawing : TimberSectionDrawing
    {
        private CircularTimberSection _timberSection { get; }

        internal CircularTimberSectionDrawing(ITimberSection timberSection,
                                              ITimberSection reducedTimberSection,
                                              Canvas canvas,
                                              DrawSectionSettings drawSectionSettings,
                                              MaterialType materialType) : base(timberSection, reducedTimberSection, canvas, drawSectionSettings, materialType)
        {



            if (timberSection is not CircularTimberSection) throw new Exception("Timbersection is not circular");
            // A reduced section may be null, but if one is given it must also be circular.
            if (reducedTimberSection is not null && reducedTimberSection is not CircularTimberSection) throw new Exception("reducedTimberSection is not circular");

            _timberSection = timberSection as CircularTimberSection;


        }
        protected override void DrawMeasurement()
        {
            //Y-Coordinates
            double offsetZ = Canvas.ActualWidth * 0.075;
            double x1 = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(_timberSection.Diameter * -0.5);
            double x2 = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(_timberSection.Diameter * 0.5);

            //Z-Coordinates
            double yOffset = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(_timberSection.Diameter * -0.5);
            double yU = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(_timberSection.Diameter * 0.5);

            // The dimension line runs between the canvas x of -D/2 and +D/2, at a canvas y shifted
            // by 7.5% of the canvas width from the point for -D/2; on a canvas 400 wide that shift
            // is 30. The label sits at the midpoint of x1 and x2 and shows the diameter.
            Canvas.Children.Add(new MeasurementsDrawing(new BelveZa.Timber.Library.Models.Coordinate(x1, yOffset - offsetZ), new BelveZa.Timber.Library.Models.Coordinate(x2, yOffset - offsetZ)));
            new MeasurementsTextModel(Canvas,
                                      x2 / 2 + x1 / 2,
                                      yOffset - offsetZ,
                                      TextBlockHorizontalAligment.Center,
                                      TextBlockVerticalAligment.Bottom,
                                      DrawSectionSettings.GeometryConverter.GetDisplayString(_timberSection.Diameter, true));

        }
        public override CanvasDrawingHelpers GetCanvasDrawingHelpers()
        {
            double SectionWidth = _timberSection.Diameter;
            double SectionHeight = _timberSection.Diameter;

            // Width and height are both the diameter, so the helper scales a square of that side.
            return new CanvasDrawingHelpers(Canvas, _margin, 0, SectionWidth, 0, SectionHeight);
        }

        

        protected override List<SectionDrawingShape> GetGlulamShapes(List<Line> arcLines)
        {
            double minOfZ = arcLines.Min(item => item.MinZ());
            double maxOfZ = arcLines.Max(item => item.MaxZ());
            double minOfY = arcLines.Min(item => item.MinY());
            double maxOfY = arcLines.Max(item => item.MaxY());
            // The z range is split into five equal parts, and chords go at the four inner
            // boundaries; with z from 0 to 100 they lie at 20, 40, 60 and 80. A zero range gives
            // no lines.
            var segmentHeight = (maxOfZ - minOfZ) / 5;

            List<SectionDrawingShape> ZLines = new();

            if (segmentHeight > 0)
            {
                List<Line> horizontalLines = new List<Line>();

                for (int i = 1; i < 5; i++)
                {
                    double z = minOfZ + segmentHeight * i;
                    // Takes the first line whose z range strictly holds z and reads the y where it
                    // meets that height. That y is mirrored across the middle of the y range for
                    // the chord's other end, so y1 = 10 with a middle of 50 gives y2 = 90.
                    var arcLine = arcLines.Find(item => item.MinZ() < z && item.MaxZ() > z);
                    var yLine1 = arcLine.GetY(z);
                    var middleDifference = (minOfY + maxOfY) / 2;
                    double dYMiddle = middleDifference - yLine1;
                    double yLine2 = middleDifference + dYMiddle;

                    Coordinate horizontalLine1 = new Coordinate(yLine1, z);
                    Coordinate horizontalLine2 = new Coordinate(yLine2, z);
                    StraightLine horizontalLine = new StraightLine(horizontalLine1, horizontalLine2);
                    ZLines.Add(new SectionDrawingShape(new List<Line>() { horizontalLine }));
                }
            }
            return ZLines;
        }
        protected override List<SectionDrawingShape> GetLVLShapes(List<Line> arcLines)
        {
            double minOfZ = arcLines.Min(item => item.MinZ());
            double maxOfZ = arcLines.Max(item => item.MaxZ());
            double minOfY = arcLines.Min(item => item.MinY());
            double maxOfY = arcLines.Max(item => item.MaxY());
            // Uses the same scheme turned ninety degrees, with vertical chords at the four inner
            // fifths of the y range. Both outline arcs share one y range, so Find returns the
            // first line given, whose GetZ value above the center is mirrored across the middle of
            // the z range.
            var segmentWidth = (maxOfY - minOfY) / 5;


            List<SectionDrawingShape> YLines = new();

            if (segmentWidth > 0)
            {

                for (int i = 1; i < 5; i++)
                {
                    double y = minOfY + segmentWidth * i;
                    var arcLine = arcLines.Find(item => item.MinY() < y && item.MaxY() > y);
                    var zLine1 = arcLine.GetZ(y);
                    var middleDifference = (minOfZ + maxOfZ) / 2;
                    double dZMiddle = middleDifference - zLine1;
                    double zLine2 = middleDifference + dZMiddle;

                    Coordinate verticalLine1 = new Coordinate(y, zLine1);
                    Coordinate verticalLine2 = new Coordinate(y, zLine2);
                    StraightLine verticalLine = new StraightLine(verticalLine1, verticalLine2);
                    YLines.Add(new SectionDrawingShape(new List<Line>() { verticalLine }));
                }
            }
            return YLines;
        }

        internal override List<Line> GetLines(ITimberSection timberSection)
        {
            CircularTimberSection circularTimberSection = timberSection as CircularTimberSection;

            // The center's x is negated before the half diameter is added, and both ends take the
            // canvas y of the center.
            double x1 = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-timberSection.CenterCoordinate.x + circularTimberSection.Diameter * -0.5);
            double x2 = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-timberSection.CenterCoordinate.x + circularTimberSection.Diameter * 0.5);
            double y1 = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(timberSection.CenterCoordinate.y);

            var c1 = new Coordinate(x1, y1);
            var c2 = new Coordinate(x2, y1);
            List<Line> lines = new();
            // The first arc runs left to right, so by ArcLine's rule it is the half with larger z,
            // and the reversed second arc is the lower half. This order also decides which arc
            // Find picks first in the shape methods.
            lines.Add(new ArcLine(c1, c2));
            lines.Add(new ArcLine(c2, c1));
            return lines;
        }
    }
}
