/*
 * Draws a rectangular timber cross-section on a WPF Canvas by filling in the shape-specific hooks
 * of TimberSectionDrawing. GetCanvasDrawingHelpers builds the converter from section units to
 * canvas coordinates, and GetLines turns a section into outline segments in canvas units. The
 * glulam and LVL methods cut the extent of those segments into five bands, and DrawMeasurement
 * adds labelled width and height dimension lines. Every conversion reads the shared
 * _canvasDrawingHelpers field, which GetLines creates on demand if no draw call has set it yet.
 */
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Enums;
using BelveZa.Timber.DesktopUI.Library.Helpers;
using BelveZa.Timber.DesktopUI.Library.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.DesktopUI.Library.Models
{
    class RectangularTimberSectionDrawing : TimberSectionDrawing
    {
        internal RectangularTimberSectionDrawing(ITimberSection timberSection, ITimberSection reducedTimberSection, Canvas canvas, DrawSectionSettings drawSectionSettings, MaterialType materialType) : base(timberSection, reducedTimberSection, canvas, drawSectionSettings, materialType)
        {
            // Only the main section must be rectangular; the reduced section used for fire drawing
            // may be null, but if given it must be rectangular too, because GetLines casts
            // whichever section it receives.
            if (timberSection is not RectangularTimberSection) throw new Exception("Timbersection is not rectangular");
            if (!(reducedTimberSection is null) && !(reducedTimberSection is RectangularTimberSection)) throw new Exception("reducedTimberSection is not rectangular");
            _timberSection = timberSection as RectangularTimberSection;
        }


        /// <summary>
        /// Typed view of the main section, so Width and Height can be read without casting each
        /// time.
        /// </summary>
        private RectangularTimberSection _timberSection { get; }
        protected override void DrawMeasurement()
        {
            // Dimension lines sit 7.5 % of the canvas's rendered width outside the section, e.g.
            // 30 px away on a canvas 400 px wide.
            var margin = Canvas.ActualWidth * 0.075;

            // Edges are half the width and height either side of the origin, converted to canvas
            // coordinates.
            var left = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(_timberSection.Width * -0.5);
            var right = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(_timberSection.Width * 0.5);
            var top = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(_timberSection.Height * -0.5);
            var bottom = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(_timberSection.Height * 0.5);


            // Width dimension runs left to right, shifted by margin above the top edge, since WPF
            // canvas y grows downward.
            Canvas.Children.Add(new MeasurementsDrawing(
                new BelveZa.Timber.Library.Models.Coordinate(left, top - margin),
                new BelveZa.Timber.Library.Models.Coordinate(right, top - margin)
            ));

            Canvas.Children.Add(new MeasurementsDrawing(
                new BelveZa.Timber.Library.Models.Coordinate(left - margin, top),
                new BelveZa.Timber.Library.Models.Coordinate(left - margin, bottom)
            ));

            // Width label is centred on the midpoint of the width dimension line, with the value
            // formatted by the settings' geometry converter.
            var text1 = new MeasurementsTextModel(
                Canvas,
                right / 2 + left / 2,
                top - margin,
                TextBlockHorizontalAligment.Center,
                TextBlockVerticalAligment.Bottom,
                DrawSectionSettings.GeometryConverter.GetDisplayString(_timberSection.Width, true));

            var text2 = new MeasurementsTextModel(
                 Canvas,
                 left - margin,
                 bottom / 2 + top / 2,
                 TextBlockHorizontalAligment.Center,
                 TextBlockVerticalAligment.Bottom,
                 DrawSectionSettings.GeometryConverter.GetDisplayString(_timberSection.Height, true));

            // Turns the height label to read vertically; the centre is given relative to the text
            // block's own Position, so it pivots about the midpoint of the height dimension line.
            text2.textBlock.RenderTransform = new RotateTransform(-90,
                left - margin - text2.Position.x,
                bottom / 2 + top / 2 - text2.Position.y);
        }

        /// <summary>
        /// Width goes into the local named height and Height into the local named width; they reach
        /// CanvasDrawingHelpers in that order, after _margin and each preceded by a zero.
        /// </summary>
        public override CanvasDrawingHelpers GetCanvasDrawingHelpers()
        {
            double height = _timberSection.Width;
            double width = _timberSection.Height;


            return new CanvasDrawingHelpers(Canvas, _margin, 0, height, 0, width);
        }

        /// <summary>
        /// Lines arrive in canvas coordinates from GetLines. The vertical extent (z) is cut into
        /// five equal bands, and a horizontal line across the full width at each of the four inner
        /// boundaries becomes its own shape. Example: minZ 100, maxZ 300 gives step 40 and lines at
        /// 140, 180, 220 and 260. A zero-height outline yields an empty list, and an empty lines
        /// list makes Min throw InvalidOperationException.
        /// </summary>
        protected override List<SectionDrawingShape> GetGlulamShapes(List<Line> lines)
        {
            // Beregn minimum og maksimum z-værdier fra lines
            double minZ = lines.Min(item => item.MinZ());
            double maxZ = lines.Max(item => item.MaxZ());

            // Beregn minimum og maksimum y-værdier fra lines
            double minY = lines.Min(item => item.MinY());
            double maxY = lines.Max(item => item.MaxY());

            // Beregn trin i z-aksen for at dele området op i 5 dele
            double stepYVert = (maxZ - minZ) / 5;
            List<SectionDrawingShape> shapes = new List<SectionDrawingShape>();
            // Kun beregn yGlulamLines, hvis stepY er større end 0
            if (stepYVert > 0)
            {
                var yGlulamLines = new List<Line>();
                for (int i = 1; i < 5; i++)
                {
                    double height = minZ + stepYVert * i;

                    Coordinate p1 = new Coordinate(minY, height);
                    Coordinate p2 = new Coordinate(maxY, height);

                    StraightLine yGlulamLine = new StraightLine(p1, p2);

                    shapes.Add(new SectionDrawingShape(new List<Line>() { yGlulamLine }));
                }
            }

            return shapes;
        }

        /// <summary>
        /// Same banding across the horizontal extent (y): four vertical lines from minZ to maxZ at
        /// the inner fifths. Example: minY 50, maxY 250 gives step 40 and lines at 90, 130, 170 and
        /// 210.
        /// </summary>
        protected override List<SectionDrawingShape> GetLVLShapes(List<Line> lines)
        {
            // Beregn minimum og maksimum z-værdier fra lines
            double minZ = lines.Min(item => item.MinZ());
            double maxZ = lines.Max(item => item.MaxZ());

            // Beregn minimum og maksimum y-værdier fra lines
            double minY = lines.Min(item => item.MinY());
            double maxY = lines.Max(item => item.MaxY());

            // Beregn trin i y-aksen for at dele området op i 5 dele
            double stepYHor = (maxY - minY) / 5;

            List<SectionDrawingShape> shapes = new List<SectionDrawingShape>();
            // Kun beregn yGlulamLines, hvis stepY er større end 0
            if (stepYHor > 0)
            {
                var yGlulamLines = new List<Line>();
                for (int i = 1; i < 5; i++)
                {
                    double yGlulam = minY + stepYHor * i;

                    Coordinate p1 = new Coordinate(yGlulam, minZ);
                    Coordinate p2 = new Coordinate(yGlulam, maxZ);

                    StraightLine yGlulamLine = new StraightLine(p1, p2);

                    shapes.Add(new SectionDrawingShape(new List<Line> () { yGlulamLine }));
                }
               
            }

            return shapes;
        }

        /// <summary>
        /// Works for either the main or the reduced section; the converter is built here only when
        /// no draw call has set it, so GetLines can run on its own.
        /// </summary>
        internal override List<Line> GetLines(ITimberSection timberSection)
        {
            if (_canvasDrawingHelpers is null) _canvasDrawingHelpers = GetCanvasDrawingHelpers();

            var section = timberSection as RectangularTimberSection;
            // The centre offset shifts the rectangle before conversion, with the x offset negated
            // and the y offset used as is.
            var left = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-timberSection.CenterCoordinate.x + section.Width * -0.5);
            var right = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(-timberSection.CenterCoordinate.x + section.Width * 0.5);
            var top = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(timberSection.CenterCoordinate.y + section.Height * -0.5);
            var bottom = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(timberSection.CenterCoordinate.y + section.Height * 0.5);


            var p1 = new Coordinate(left, top);
            var p2 = new Coordinate(right, top);
            var p3 = new Coordinate(right, bottom);
            var p4 = new Coordinate(left, bottom);

            // The three segments p1→p2→p3→p4 (top, right, bottom) touch all four corners, so
            // Min/Max scans over them in the band and axis code still cover the whole rectangle.
            var lines = new List<Line>();
            lines.Add(new StraightLine(p1, p2));
            lines.Add(new StraightLine(p2, p3));
            lines.Add(new StraightLine(p3, p4));

            return lines;
        }
    }
}
