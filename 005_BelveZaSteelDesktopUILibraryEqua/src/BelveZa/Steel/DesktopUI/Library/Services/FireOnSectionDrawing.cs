/*
 * Defines a WPF shape that draws fire lines parallel to the exposed sides of a rectangle the size
 * of the canvas. Size, settings and the inset from each edge are fixed at construction. The inset
 * is 4% of the width or height, but never less than the stroke thickness plus one.
 * DefiningGeometry rebuilds a StreamGeometry on each request, with one figure per exposed side
 * spanning the middle 60% of that side.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Steel.DesktopUI.Library.Services;
public class FireOnSectionDrawing : Shape
{
    //With and Height of the canvas
    private double CanvasHeight { get; }
    private double CanvasWidth { get; }

    // How close the lines have to be to the Edges
    private double spacingFromEdge { get; } = 0.04;
    private double spacingFromEdgeWidthPx { get; }
    private double spacingFromEdgeHeightPx { get; }

    // Share of each side left free at both ends of a fire line
    private double FireLengthFromEdge { get; } = 0.2;
    private FireOnSectionSettings FireOnSectionSettings { get; }


    public FireOnSectionDrawing(double canvasHeight, double canvasWidth, FireOnSectionSettings fireOnSectionSettings)
    {
        CanvasHeight = canvasHeight;
        CanvasWidth = canvasWidth;
        FireOnSectionSettings = fireOnSectionSettings;

        // Default must run before the insets are computed because their minimum reads
        // StrokeThickness. With stroke 4, a 300-wide canvas gives max(12, 5) = 12, and a 100-wide
        // canvas gives max(4, 5) = 5.
        Default(fireOnSectionSettings.StrokeThickness);

        // The minimum keeps the stroke, which is centred on the line, inside the canvas on small
        // canvases.
        spacingFromEdgeWidthPx = Math.Max(CanvasWidth * spacingFromEdge, StrokeThickness + 1);
        spacingFromEdgeHeightPx = Math.Max(CanvasHeight * spacingFromEdge, StrokeThickness + 1);
    }

    /// <summary>
    /// Figures are begun with isFilled false, so the black Fill paints nothing visible.
    /// </summary>
    public void Default(double strokeThickness)
    {
        StrokeThickness = strokeThickness;
        Stroke = Brushes.Red;
        Fill = Brushes.Black;
    }


    /// <summary>
    /// The geometry is regenerated every time WPF asks, from the size captured at construction, not
    /// from the current size.
    /// </summary>
    protected override Geometry DefiningGeometry
    {
        get { return GenerateGeometry(); }
    }

    private Geometry GenerateGeometry()
    {
        StreamGeometry streamGeometry = new();
        using (StreamGeometryContext context = streamGeometry.Open())
        {
            #region Fire

            if (FireOnSectionSettings.ShowFireLeft)
            {
                // Left line at x = inset, running from 20% to 80% of the height; a canvas 200 high
                // gives y 40 to 160.
                context.BeginFigure(new Point(spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, true);
                context.LineTo(new Point(spacingFromEdgeWidthPx, CanvasHeight * (1 - FireLengthFromEdge)), false, false);
            }
            if (FireOnSectionSettings.ShowFireTop)
            {
                context.BeginFigure(new Point(CanvasWidth * FireLengthFromEdge, spacingFromEdgeHeightPx), false, true);
                context.LineTo(new Point(CanvasWidth * (1 - FireLengthFromEdge), spacingFromEdgeHeightPx), false, false);
            }
            if (FireOnSectionSettings.ShowFireRight)
            {
                // The right line mirrors the left one, measured in from the right edge.
                context.BeginFigure(new Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, true);
                context.LineTo(new Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight*(1 - FireLengthFromEdge)), false, false);
            }
            if (FireOnSectionSettings.ShowFireBottom)
            {
                context.BeginFigure(new Point(CanvasWidth * FireLengthFromEdge, CanvasHeight - spacingFromEdgeHeightPx), false, true);
                context.LineTo(new Point(CanvasWidth * (1 - FireLengthFromEdge), CanvasHeight - spacingFromEdgeHeightPx), false, false);
            }

            #endregion
        }

        return streamGeometry;
    }
}
