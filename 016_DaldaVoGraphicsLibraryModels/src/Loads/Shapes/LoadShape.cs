/*
 * Abstract WPF Shape base for all load drawings. It stores the size factor that subclasses scale
 * their geometry by. At construction it paints stroke and fill red at thickness 1.1, and it offers
 * blue recolouring and rotation about a point.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DaldaVo.Graphics.Library.Models.Loads.Shapes;

internal abstract class LoadShape : System.Windows.Shapes.Shape
{
    // Static fields
    private static double _strokeThickness = 1.1;
    private static Brush _stroke = Brushes.Red;
    private static Brush _fill = Brushes.Red;

    protected LoadShape(double size)
    {
        Size = size;
        SetBrushes();
    }

    private protected double Size { get; }

    /// <summary>
    /// Overwrites the red brushes set in the constructor, so it only takes effect when called after
    /// construction.
    /// </summary>
    internal void SetBrushesAsReaction()
    {
        Stroke = Brushes.Blue;
        Fill = Brushes.Blue;
    }

    // Method to set the stroke and fill properties
    private void SetBrushes()
    {
        StrokeThickness = _strokeThickness;
        Stroke = _stroke;
        Fill = _fill;
    }

    /// <summary>
    /// Angle is in degrees about the reference point. Each call replaces any previous
    /// RenderTransform rather than combining with it.
    /// </summary>
    protected void RotateFigure(Coordinate referenceCoordinate, double rotation)
    {
        RenderTransform = new RotateTransform { Angle = rotation, CenterX = referenceCoordinate.X, CenterY = referenceCoordinate.Y };
        InvalidateVisual();
    }
}
