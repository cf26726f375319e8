/*
 * Gives each drawn shape a thin black outline with a transparent fill and a canvas anchor that
 * starts at the origin. It also lets the shape add itself to a canvas and rotate about a given
 * point.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPF_Shape = System.Windows.Shapes.Shape;

namespace DaldaVo.DesktopUI.Drawings;

public abstract class BaseShape : WPF_Shape
{
    internal Coordinate CanvasCoordinate { get; set; } = new(0, 0);

    protected BaseShape()
    {
        StrokeThickness = 1.2;
        Stroke = Brushes.Black;
        Fill = Brushes.Transparent;
    }

    public Canvas PlaceShapeOnCanvas(Canvas theCanvas)
    {
        theCanvas.Children.Add(this);
        return theCanvas;
    }

    protected void RotateFigure(double rotation, double xCanvasPos, double yCanvasPos)
    {
        // Replaces any earlier transform instead of combining with it, so repeated rotations do
        // not add up.
        RenderTransform = new RotateTransform(rotation, xCanvasPos, yCanvasPos);
        InvalidateVisual();
    }
}

internal class Coordinate
{
    public Coordinate(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }
    public double Y { get; }
}
