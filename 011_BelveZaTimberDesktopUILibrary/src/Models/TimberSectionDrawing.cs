/*
 * Draws a timber cross-section onto a WPF Canvas, and a static factory picks the rectangular or
 * circular subclass from the section's runtime type. DrawSection and DrawSectionFire first rebuild
 * the shared coordinate converter and clear the canvas. They then add the outline, the material
 * band lines and any extras in a fixed order, so later children draw on top. Subclasses supply the
 * converter, the outline lines for a given section, the glulam and LVL band lines computed from
 * those outlines, and the measurement drawing. Geometry passes between these steps as lists of
 * SectionDrawingShape already in canvas coordinates.
 */
using BelveZa.Timber.DesktopUI.Library.Drawings;
using BelveZa.Timber.DesktopUI.Library.Drawings.Measurement;
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Enums;
using BelveZa.Timber.DesktopUI.Library.Helpers;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.Models
{
    abstract class TimberSectionDrawing
    {
        /// <summary>
        /// Margin handed to CanvasDrawingHelpers by subclasses when they build the converter.
        /// </summary>
        private protected double _margin = 0.15;

        protected TimberSectionDrawing(ITimberSection timberSection, ITimberSection reducedTimberSection, Canvas canvas, DrawSectionSettings drawSectionSettings, MaterialType materialType)
        {
            TimberSection = timberSection;
            ReducedTimberSection = reducedTimberSection;
            Canvas = canvas;
            DrawSectionSettings = drawSectionSettings;
            MaterialType = materialType;
        }

        private protected ITimberSection TimberSection { get; }
        private protected ITimberSection ReducedTimberSection { get; }
        private protected Canvas Canvas { get; }
        private protected DrawSectionSettings DrawSectionSettings { get; }
        private protected MaterialType MaterialType { get; }

        /// <summary>
        /// Section-to-canvas converter shared by every drawing step; it is set at the start of each
        /// draw, by SetCanvasDrawingHelpers, or lazily by a subclass's GetLines.
        /// </summary>
        private protected CanvasDrawingHelpers _canvasDrawingHelpers;
        public void DrawSection()
        {
            // Rebuilt before anything else because GetLines, DrawMeasurement and DrawAxies all
            // convert through it.
            _canvasDrawingHelpers = GetCanvasDrawingHelpers();

            // Removes the previous drawing; the children added below stack in order, with later
            // ones rendered over earlier ones.
            Canvas.Children.Clear();

            // Draw main timber section shapes
            var shapes = GetShapes(TimberSection);
            var timberSectionShape = new TimberSectionShape(shapes, DrawSectionSettings);

            Canvas.Children.Add(timberSectionShape);

            // Band lines follow the material: glulam gets horizontal bands, LVL gets vertical
            // ones, and any other material gets none.
            if (MaterialType == MaterialType.GluedLaminatedTimber)
            {
                var glulamShapes = GetGlulamShapes();
                var timberSectionGlulamShape = new TimberSectionShape(glulamShapes, DrawSectionSettings);
                Canvas.Children.Add(timberSectionGlulamShape);
            }
            else if (MaterialType == MaterialType.LVL)
            {
                var LVLShapes = GetLVLShapes();
                var timberSectionLVLShape = new TimberSectionShape(LVLShapes, DrawSectionSettings);
                Canvas.Children.Add(timberSectionLVLShape);
            }
            // Draw measurements if enabled
            if (DrawSectionSettings.ShowMeasurements)
            {
                DrawMeasurement();
            }
            if (DrawSectionSettings.ShowAxis)
            {
                DrawAxies();
            }
        }

        /// <summary>
        /// Fire variant: the full outline, then a charred outline built from the same shapes, then
        /// the reduced section if one was given, then the band lines. The bands come from the
        /// original section, not the reduced one, and no measurements or axes are drawn.
        /// </summary>
        public void DrawSectionFire()
        {
            _canvasDrawingHelpers = GetCanvasDrawingHelpers();

            Canvas.Children.Clear();

            // Draw main timber section shapes
            var shapes = GetShapes(TimberSection);
            var timberSectionShape = new TimberSectionShape(shapes, DrawSectionSettings);

            Canvas.Children.Add(timberSectionShape);

            // Draw charred outline
            var charredShapes = new TimberSectionShapeCharred(shapes, DrawSectionSettings);

            Canvas.Children.Add(charredShapes);

            // Null when the drawing was created through the factory overload without a reduced
            // section; then only the full and charred outlines show.
            if (!(ReducedTimberSection is null))
            {
                // Draw reduced section shapes
                var reducedSectionShapes = GetShapes(ReducedTimberSection);
                var reducedSection = new TimberSectionShape(reducedSectionShapes, DrawSectionSettings);

                Canvas.Children.Add(reducedSection);
            }

            if (MaterialType == MaterialType.GluedLaminatedTimber)
            {
                var glulamShapes = GetGlulamShapes();
                var timberSectionGlulamShape = new TimberSectionShape(glulamShapes, DrawSectionSettings);
                Canvas.Children.Add(timberSectionGlulamShape);
            }
            else if (MaterialType == MaterialType.LVL)
            {
                var LVLShapes = GetLVLShapes();
                var timberSectionLVLShape = new TimberSectionShape(LVLShapes, DrawSectionSettings);
                Canvas.Children.Add(timberSectionLVLShape);
            }
        }

        public abstract CanvasDrawingHelpers GetCanvasDrawingHelpers();
        /// <summary>
        /// Replaces the converter; the next DrawSection or DrawSectionFire overwrites it with a
        /// fresh one.
        /// </summary>
        public void SetCanvasDrawingHelpers(CanvasDrawingHelpers canvasDrawing) => _canvasDrawingHelpers = canvasDrawing;
        /// <summary>
        /// Wraps all outline lines of a section into a single shape.
        /// </summary>
        private List<SectionDrawingShape> GetShapes(ITimberSection timberSection)
        {
            List<Line> lines = GetLines(timberSection);

            var shapes = new List<SectionDrawingShape>();

            shapes.Add(new SectionDrawingShape(lines));

            return shapes;
        }
        protected abstract void DrawMeasurement();
        /// <summary>
        /// Draws dashed axes through the section centre, each spanning exactly the outline's
        /// extent. The Z axis runs vertically at the centre's canvas x from minZ to maxZ, and the Y
        /// axis runs horizontally at the centre's canvas y from minY to maxY. Each end gets a Z or
        /// Y label aligned away from the line.
        /// </summary>
        private void DrawAxies()
        {
            var x = _canvasDrawingHelpers.XCoordinateToCanvasCoordinate(TimberSection.CenterCoordinate.x);
            var y = _canvasDrawingHelpers.YCoordinateToCanvasCoordinate(TimberSection.CenterCoordinate.y);

            var lines = GetLines(TimberSection);

            var minY = lines.Min(item => item.MinY());
            var maxY = lines.Max(item => item.MaxY());
            var minZ = lines.Min(item => item.MinZ());
            var maxZ = lines.Max(item => item.MaxZ());

            var zAxie = new System.Windows.Shapes.Line()
            {
                X1 = x,
                X2 = x,
                Y1 = minZ,
                Y2 = maxZ,
            };

            var yAxie = new System.Windows.Shapes.Line()
            {
                Y1 = y,
                Y2 = y,
                X1 = minY,
                X2 = maxY,
            };

            SetLineDesign(zAxie);
            SetLineDesign(yAxie);

            var textBlockz2 = new MeasurementsTextModel(Canvas, zAxie.X2, zAxie.Y2, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Top, "Z");
            var textBlockz1 = new MeasurementsTextModel(Canvas, zAxie.X1, zAxie.Y1, TextBlockHorizontalAligment.Center, TextBlockVerticalAligment.Bottom, "Z");
            var textBlocky2 = new MeasurementsTextModel(Canvas, yAxie.X2, yAxie.Y2, TextBlockHorizontalAligment.Left, TextBlockVerticalAligment.Center, "Y");
            var textBlocky1 = new MeasurementsTextModel(Canvas, yAxie.X1, yAxie.Y1, TextBlockHorizontalAligment.Right, TextBlockVerticalAligment.Center, "Y");
            Canvas.Children.Add(zAxie);
            Canvas.Children.Add(yAxie);
        }

        /// <summary>
        /// WPF scales StrokeDashArray by StrokeThickness, so at thickness 1 this gives 4-unit
        /// dashes with 2-unit gaps.
        /// </summary>
        private void SetLineDesign(System.Windows.Shapes.Line line)
        {
            line.StrokeThickness = 1;
            line.StrokeDashArray = new System.Windows.Media.DoubleCollection(new double[] { 4, 2 });
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.Fill = System.Windows.Media.Brushes.Black;
        }

        
        /// <summary>
        /// Both hooks receive the main section's outline lines in canvas coordinates and return the
        /// band lines as shapes.
        /// </summary>
        protected abstract List<SectionDrawingShape> GetGlulamShapes(List<Line> lines);
        protected abstract List<SectionDrawingShape> GetLVLShapes(List<Line> lines);
        /// <summary>
        /// Fetches the main section's outline and delegates to the subclass; the result is copied
        /// into a new list.
        /// </summary>
        private List<SectionDrawingShape> GetGlulamShapes()
        {
            var lines = GetLines(TimberSection);

            var shapes = new List<SectionDrawingShape>();

            shapes.AddRange(GetGlulamShapes(lines));

            return shapes;
        }
        private List<SectionDrawingShape> GetLVLShapes()
        {
            var lines = GetLines(TimberSection);

            var shapes = new List<SectionDrawingShape>();

            shapes.AddRange(GetLVLShapes(lines));

            return shapes;
        }
        /// <summary>
        /// Returns the given section's outline in canvas coordinates; it is called with both the
        /// main and the reduced section.
        /// </summary>
        internal abstract List<Line> GetLines(ITimberSection timberSection);
        

        /// <summary>
        /// Chooses the subclass by runtime type. Any other type throws with the type name, and a
        /// null section falls to the default branch, where GetType throws NullReferenceException.
        /// </summary>
        internal static TimberSectionDrawing GetTimberSectionDrawing(ITimberSection timberSection, ITimberSection reducedTimberSection, Canvas canvas, DrawSectionSettings drawSectionSettings, MaterialType materialType)
        {
            switch (timberSection)
            {
                case RectangularTimberSection:
                    return new RectangularTimberSectionDrawing(timberSection, reducedTimberSection, canvas, drawSectionSettings, materialType);

                case CircularTimberSection:
                    return new CircularTimberSectionDrawing(timberSection, reducedTimberSection, canvas, drawSectionSettings, materialType);
                default:
                    throw new Exception($"Unknown section type - {timberSection.GetType()}");
            }
        }
        /// <summary>
        /// Overload for drawings without a fire-reduced section.
        /// </summary>
        internal static TimberSectionDrawing GetTimberSectionDrawing(ITimberSection timberSection, Canvas canvas, DrawSectionSettings drawSectionSettings, MaterialType materialType)
        {
            return GetTimberSectionDrawing(timberSection, null, canvas, drawSectionSettings, materialType);
        }
    }


}
