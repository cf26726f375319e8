using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DaldaVo.Graphics.Library.Models.Display;
using DaldaVo.Library.Models.ColumnProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;
using MiviZo.Steel.Library.Models.Sections;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// A plain drawing of the column's cross-section, scaled to fit: the outline of the section, the
/// axes when ShowAxis is set, and the normal loads at their eccentricities (strong axis
/// eccentricity to the right, weak axis eccentricity upwards), each as a 016 PointEccentricity
/// marker with its text when ShowNormalLoadsText is set. The other Show flags are kept for the
/// callers; this drawing has no shear centre, measurements or axis forces of its own.
/// </summary>
public class SectionDrawingUC : UserControl
{
    private const double _margin = 30;

    public SectionDrawingUC()
    {
        TheDrawing = new Canvas { ClipToBounds = true, Background = Brushes.White };
        Content = TheDrawing;
    }

    public Canvas TheDrawing { get; }

    public bool ShowAxis { get; set; }
    public bool ShowShearCenter { get; set; }
    public bool ShowMeasurements { get; set; }
    public bool ShowNormalLoadsMarking { get; set; }
    public bool ShowNormalLoadsText { get; set; }
    public bool ShowDisplayAxisEccentricity { get; set; }
    public bool ShowAxisForces { get; set; }
    public bool BlockNormalLoadsCanvasOverflow { get; set; }

    public IEnumerable<NormalLoadEccentricity>? PointEccentricitys { get; set; }

    /// <summary>
    /// The outline comes from the section's own geometry, in metres (y across, z up); an unknown
    /// section draws nothing.
    /// </summary>
    public bool DrawSteelSection(ISection? section)
    {
        if (section == null) return false;
        var lines = section.Shape.Lines.Concat(section.Shape.SubShapes.SelectMany(item => item.Lines)).ToList();
        if (lines.Count == 0) return false;
        double minY = lines.Min(item => Math.Min(item.Start.y, item.End.y));
        double maxY = lines.Max(item => Math.Max(item.Start.y, item.End.y));
        double minZ = lines.Min(item => Math.Min(item.Start.z, item.End.z));
        double maxZ = lines.Max(item => Math.Max(item.Start.z, item.End.z));

        return Draw(maxY - minY, maxZ - minZ, (toCanvas, outline) =>
        {
            double centerY = (maxY + minY) / 2, centerZ = (maxZ + minZ) / 2;
            foreach (var line in lines)
            {
                Point start = toCanvas(line.Start.y - centerY, line.Start.z - centerZ);
                Point end = toCanvas(line.End.y - centerY, line.End.z - centerZ);
                outline.Add(new Line { X1 = start.X, Y1 = start.Y, X2 = end.X, Y2 = end.Y, Stroke = Brushes.Black, StrokeThickness = 1.5 });
            }
        });
    }

    /// <summary>
    /// A rectangular, round or wall section; the fire exposure is not drawn.
    /// </summary>
    public bool DrawConcreteSectionForFire(ConcreteColumnProperties concreteColumnProperties, object? fireSettings = null)
    {
        return concreteColumnProperties switch
        {
            RectangularConcreteColumnProperties rectangular => DrawRectangle(rectangular.Width, rectangular.Depth, Brushes.LightGray),
            RoundConcreteColumnProperties round => Draw(round.Diameter, round.Diameter, (toCanvas, outline) =>
            {
                Point topLeft = toCanvas(-round.Diameter / 2, round.Diameter / 2);
                Point bottomRight = toCanvas(round.Diameter / 2, -round.Diameter / 2);
                Ellipse circle = new() { Width = bottomRight.X - topLeft.X, Height = bottomRight.Y - topLeft.Y, Stroke = Brushes.Black, Fill = Brushes.LightGray };
                Canvas.SetLeft(circle, topLeft.X);
                Canvas.SetTop(circle, topLeft.Y);
                outline.Add(circle);
            }),
            ConcreteWallProperties wall => DrawRectangle(1.0, wall.Thickness, Brushes.LightGray),
            _ => false,
        };
    }

    /// <summary>
    /// The rectangle's width and depth follow from the area and the strong axis second moment of
    /// area (A = b h, Iy = b h³ / 12).
    /// </summary>
    public bool DrawTimberSection(ITimberSection? timberSection, MaterialType materialType)
    {
        if (timberSection == null || timberSection.A <= 0) return false;
        double depth = Math.Sqrt(12 * timberSection.Iy / timberSection.A);
        return DrawRectangle(timberSection.A / depth, depth, Brushes.BurlyWood);
    }

    private bool DrawRectangle(double width, double depth, Brush fill)
    {
        return Draw(width, depth, (toCanvas, outline) =>
        {
            Point topLeft = toCanvas(-width / 2, depth / 2);
            Point bottomRight = toCanvas(width / 2, -depth / 2);
            Rectangle rectangle = new() { Width = bottomRight.X - topLeft.X, Height = bottomRight.Y - topLeft.Y, Stroke = Brushes.Black, Fill = fill };
            Canvas.SetLeft(rectangle, topLeft.X);
            Canvas.SetTop(rectangle, topLeft.Y);
            outline.Add(rectangle);
        });
    }

    /// <summary>
    /// Clears the canvas, scales a section of the given size to fit it, lets drawOutline add the
    /// outline through the scale, then adds the axes and the normal loads. Nothing is drawn while
    /// the canvas has no size.
    /// </summary>
    private bool Draw(double width, double depth, Action<Func<double, double, Point>, List<UIElement>> drawOutline)
    {
        TheDrawing.Children.Clear();
        double canvasWidth = TheDrawing.ActualWidth, canvasHeight = TheDrawing.ActualHeight;
        if (canvasWidth <= 2 * _margin || canvasHeight <= 2 * _margin || width <= 0 || depth <= 0) return false;

        double scale = Math.Min((canvasWidth - 2 * _margin) / width, (canvasHeight - 2 * _margin) / depth);
        Point ToCanvas(double y, double z) => new(canvasWidth / 2 + y * scale, canvasHeight / 2 - z * scale);

        List<UIElement> outline = [];
        drawOutline(ToCanvas, outline);
        outline.ForEach(item => TheDrawing.Children.Add(item));

        if (ShowAxis)
        {
            TheDrawing.Children.Add(new Line { X1 = _margin / 2, X2 = canvasWidth - _margin / 2, Y1 = canvasHeight / 2, Y2 = canvasHeight / 2, Stroke = Brushes.Gray, StrokeDashArray = [4, 4] });
            TheDrawing.Children.Add(new Line { X1 = canvasWidth / 2, X2 = canvasWidth / 2, Y1 = _margin / 2, Y2 = canvasHeight - _margin / 2, Stroke = Brushes.Gray, StrokeDashArray = [4, 4] });
        }

        if (ShowNormalLoadsMarking && PointEccentricitys != null)
        {
            foreach (var eccentricity in PointEccentricitys)
            {
                Point center = ToCanvas(eccentricity.StrongAxisEccentricity, eccentricity.WeakAxisEccentricity);
                TheDrawing.Children.Add(new PointEccentricity(TheDrawing, center, ShowNormalLoadsText ? eccentricity.NormalLoadText : string.Empty, BlockNormalLoadsCanvasOverflow));
            }
        }
        return true;
    }
}
