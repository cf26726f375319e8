/*
 * Draws a timber cross-section in WPF as one filled, outlined shape built from the outlines in
 * Shapes. The constructor stores the outlines and then calls the virtual Default to set stroke and
 * fill. WPF reads DefiningGeometry whenever it needs the outline, and each read rebuilds a new
 * StreamGeometry. TimberSectionShapeCharred reuses the same geometry but draws it as a
 * semi-transparent black layer.
 */
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Models;
using System.Windows;
using System.Windows.Media;

namespace BelveZa.Timber.DesktopUI.Library.Drawings
{
    public class TimberSectionShape : System.Windows.Shapes.Shape
    {
        public TimberSectionShape(List<SectionDrawingShape> shapes, DrawSectionSettings drawSectionSettings)
        {
            Shapes = shapes;
            // Default is virtual and runs from the base constructor, so an override runs before
            // any derived constructor body.
            Default(drawSectionSettings);
        }

        public List<SectionDrawingShape> Shapes { get; }
        public virtual void Default(DrawSectionSettings drawSectionSettings)
        {
            StrokeThickness = 0.5;
            Stroke = Brushes.Black;
            Fill = drawSectionSettings.TimberSectionBrush;
        }
        protected override Geometry DefiningGeometry
        {
            get
            {
                return GenerateGeometry();
            }
        }
        /// <summary>
        /// Model y maps to screen X and model z to screen Y. Each sub-shape becomes its own closed,
        /// filled figure, and Lines.First() throws if a sub-shape has no lines.
        /// </summary>
        private Geometry GenerateGeometry()
        {
            Geometry geometry = new StreamGeometry();
            using (var context = ((StreamGeometry)geometry).Open())
            {
                foreach (SectionDrawingShape subShape in Shapes)
                {
                    context.BeginFigure(new Point(subShape.Lines.First().Start.y, subShape.Lines.First().Start.z), true, true);

                    foreach (Line line in subShape.Lines)
                    {
                        if (line is StraightLine)
                        {
                            context.LineTo(new Point(line.End.y, line.End.z), true, true);
                        }
                        else if (line is ArcLine)
                        {
                            ArcLine? arcLine = line as ArcLine;
                            if (arcLine is not null)
                            {
                                // A negative radius is clamped to zero. Each arc uses no rotation,
                                // the small arc and a clockwise sweep.
                                var size = new Size(Math.Max(arcLine.Radius, 0), Math.Max(arcLine.Radius, 0));
                                context.ArcTo(new Point(line.End.y, line.End.z), size, 0, false, SweepDirection.Clockwise, true, true);
                            }
                        }
                    }
                }
            }
            return geometry;
        }
        public Rect GetDefiningGeometryBounds()
        {
            // Builds the geometry again, so the bounds always match the current Shapes.
            return DefiningGeometry.Bounds;
        }
    }

    public class TimberSectionShapeCharred : TimberSectionShape
    {
        public TimberSectionShapeCharred(List<SectionDrawingShape> shapes, DrawSectionSettings drawSectionSettings) : base(shapes, drawSectionSettings)
        {
        }
        public override void Default(DrawSectionSettings drawSectionSettings)
        {
            base.Default(drawSectionSettings);
            // Keeps the base black stroke and overrides only fill and opacity.
            Fill = Brushes.Black;
            Opacity = 0.75;
        }
    }
}
