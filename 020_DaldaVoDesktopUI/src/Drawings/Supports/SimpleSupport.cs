/*
 * Draws a support symbol as one stream geometry: a filled triangle with its apex at the canvas
 * coordinate, a base line wider than the triangle, and a row of short slanted hatch strokes along
 * that base line. WPF asks for the geometry through DefiningGeometry, and it is rebuilt from Size
 * and CanvasCoordinate on every request.
 */
using System.Windows;
using System.Windows.Media;
using static System.Math;

namespace DaldaVo.DesktopUI.Drawings.Supports;

internal class SimpleSupport : BaseSupport
{
    public SimpleSupport(double size)
    {
        Size = size;
    }

    public double Size { get; }

    /// <summary>
    /// Half the triangle's base for a given height; for example, Size 30 gives 30 / tan 60° ≈
    /// 17.32.
    /// </summary>
    private double FigureHalfWidth => Size / Tan(PI / 3); // PI/3 = 60 degrees
    private static double _bottomLineWidthRatio = 1.5;
    private double BottomLineHalfWidth => FigureHalfWidth * _bottomLineWidthRatio;

    private static int _numberOfLines = 11;
    private static double _lineHeightRatio = 0.16666666666666666;

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var stg = new StreamGeometry();
        using (var gc = stg.Open())
        {
            AddTriangleEqualLeg(gc, CanvasCoordinate.X, CanvasCoordinate.Y, Size);
            AddHorizontalLine(gc, CanvasCoordinate.X - BottomLineHalfWidth,
                CanvasCoordinate.X + BottomLineHalfWidth, CanvasCoordinate.Y + Size);
            var xPos1 = CanvasCoordinate.X - BottomLineHalfWidth;
            var xPos2 = CanvasCoordinate.X + BottomLineHalfWidth;
            var yPos = CanvasCoordinate.Y + Size;
            AddSupportLine(gc, xPos1, xPos2, yPos, Size * _lineHeightRatio, _numberOfLines);
        }

        return stg;
    }

    private void AddTriangleEqualLeg(StreamGeometryContext gc, double xCanvasPos, double yCanvasPos, double height)
    {
        var halfWidth = height / Tan(PI / 3);
        gc.BeginFigure(new Point(xCanvasPos, yCanvasPos), true, true);
        // Because the figure is closed, the third side back to the apex is drawn without another
        // LineTo.
        gc.LineTo(new Point(xCanvasPos - halfWidth, yCanvasPos + height), true, true);
        gc.LineTo(new Point(xCanvasPos + halfWidth, yCanvasPos + height), true, true);
    }

    private void AddHorizontalLine(StreamGeometryContext gc, double xCanvasPos1, double xCanvasPos2, double yCanvasPos)
    {
        AddLine(gc, xCanvasPos1, xCanvasPos2, yCanvasPos, yCanvasPos);
    }

    private void AddSupportLine(StreamGeometryContext gc, double xCanvasPos1, double xCanvasPos2, double yCanvasPos,
        double supportLineHeight, int numberOfLines)
    {
        AddHorizontalLine(gc, xCanvasPos1, xCanvasPos2, yCanvasPos);
        var width = xCanvasPos2 - xCanvasPos1;
        // Example: Size 30 gives a base half width of 17.32 × 1.5 ≈ 25.98 and a width of ≈ 51.96,
        // so 11 strokes give a gap of ≈ 5.20 and the first and last strokes fall on the line ends.
        var gap = width / (numberOfLines - 1);
        for (var lineCount = 0; lineCount < numberOfLines; lineCount++)
        {
            var x1 = xCanvasPos1 + gap * lineCount;
            // Each stroke runs down and to the left by the stroke height, which makes a 45 degree
            // slant; with Size 30 that height is 5.
            var x2 = (xCanvasPos1 + gap * lineCount) - supportLineHeight;
            var y1 = yCanvasPos;
            var y2 = yCanvasPos + supportLineHeight;
            AddLine(gc, x1, x2, y1, y2);
        }
    }

    private void AddLine(StreamGeometryContext gc, double xCanvasPos1, double xCanvasPos2, double yCanvasPos1,
        double yCanvasPos2)
    {
        // Each segment is its own open, unfilled figure, so no fill is added for these lines.
        gc.BeginFigure(new Point(xCanvasPos1, yCanvasPos1), false, true);
        gc.LineTo(new Point(xCanvasPos2, yCanvasPos2), true, true);
    }
}
