/*
 * Draws red line segments inside a rectangular canvas to mark which sides of a cross-section are
 * exposed to fire, as a WPF Shape whose geometry is rebuilt from the four show flags. Each
 * selected side gets one segment parallel to that edge, inset by a pixel margin and covering the
 * middle 60 percent of the edge. When no side is selected, all four sides are drawn.
 */
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Fire;

/// <summary>
/// Konstruktør for tegning K97-repræsentasjon av brann på tverrsnittet.
/// Koordinat (0,0) er oppe til venstre i vindu/tegning
/// </summary>
public class FireOnSectionDrawing : Shape
{
    private double CanvasHeight { get; }
    private double CanvasWidth { get; }
    private double spacingFromEdgeWidthPx { get; }
    private double spacingFromEdgeHeightPx { get; }
    /// <summary>
    /// Fraction of the canvas size used as the inset margin; the constructor raises it to at least
    /// StrokeThickness + 1 pixels.
    /// </summary>
    private double spacingFromEdge { get; } = 0.04;
    /// <summary>
    /// Fraction trimmed from each end of a side, so a segment runs from 20 to 80 percent of the
    /// edge; for example, height 300 gives y from 60 to 240.
    /// </summary>
    private double FireLengthFromEdge { get; } = 0.2;

    public bool ShowFireLeft { get; } = false;

    public bool ShowFireTop { get; } = false;

    public bool ShowFireRight { get; } = false;

    public bool ShowFireBottom { get; } = false;

    public FireOnSectionDrawing(
        double canvasHeight,
        double canvasWidth,
        bool showFireLeft,
        bool showFireTop,
        bool showFireRight,
        bool showFireBottom)
    {
        CanvasHeight = canvasHeight;
        CanvasWidth = canvasWidth;
        ShowFireLeft = showFireLeft;
        ShowFireTop = showFireTop;
        ShowFireRight = showFireRight;
        ShowFireBottom = showFireBottom;

        // Must run before the margins below are computed, since they read StrokeThickness.
        Default(strokeThickness: 4);

        // Example: width 400 gives max(16, 5) = 16 px, while width 100 gives max(4, 5) = 5 px,
        // which keeps the 4 px stroke clear of the edge.
        spacingFromEdgeWidthPx = Math.Max(CanvasWidth * spacingFromEdge, StrokeThickness + 1);
        spacingFromEdgeHeightPx = Math.Max(CanvasHeight * spacingFromEdge, StrokeThickness + 1);
    }

    public void Default(double strokeThickness)
    {
        StrokeThickness = strokeThickness;
        Stroke = Brushes.Red;
        Fill = Brushes.Black;
    }

    protected override Geometry DefiningGeometry
    {
        get
        {
            return GenerateGeometry();
        }
    }

    private Geometry GenerateGeometry()
    {
        StreamGeometry geometry = new StreamGeometry();
        using (StreamGeometryContext ctx = geometry.Open())
        {
            // With every flag false, the drawing falls back to all four sides instead of an empty
            // geometry.
            bool allIsFalse = false;
            if (!ShowFireLeft && !ShowFireTop && !ShowFireRight && !ShowFireBottom)
            {
                allIsFalse = true;
            }

            if (ShowFireLeft || allIsFalse)
            {
                // Venstre 
                ctx.BeginFigure(new System.Windows.Point(spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, true);
                ctx.LineTo(new System.Windows.Point(spacingFromEdgeWidthPx, CanvasHeight * (1 - FireLengthFromEdge)), false, false);
            }

            if (ShowFireTop || allIsFalse)
            {
                // Topp
                ctx.BeginFigure(new System.Windows.Point(CanvasWidth * FireLengthFromEdge, spacingFromEdgeHeightPx), false, true);
                ctx.LineTo(new System.Windows.Point(CanvasWidth * (1 - FireLengthFromEdge), spacingFromEdgeHeightPx), false, false);
            }

            // The right and bottom segments mirror the left and top ones by measuring the margin
            // back from the far edge.
            if (ShowFireRight || allIsFalse)
            {
                // Høyre
                ctx.BeginFigure(new System.Windows.Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, true);
                ctx.LineTo(new System.Windows.Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight * (1 - FireLengthFromEdge)), false, false);
            }

            if (ShowFireBottom || allIsFalse)
            {
                // Bunn
                ctx.BeginFigure(new System.Windows.Point(CanvasWidth * FireLengthFromEdge, CanvasHeight - spacingFromEdgeHeightPx), false, true);
                ctx.LineTo(new System.Windows.Point(CanvasWidth * (1 - FireLengthFromEdge), CanvasHeight - spacingFromEdgeHeightPx), false, false);
            }
        }

        return geometry;
    }
}
