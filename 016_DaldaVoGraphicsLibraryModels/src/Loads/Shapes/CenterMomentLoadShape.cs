/*
 * Draws an open arc with a two-leg arrowhead at one end, scaled by a weight and the base size. A
 * negative weight is stored as its magnitude and moves the arrowhead from the left end to the
 * right end. The geometry is rebuilt from the current properties each time DefiningGeometry is
 * read. Any rotation is applied as a render transform around the canvas coordinate.
 */
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Loads.Shapes;

internal class CenterMomentLoadShape : LoadShape
{
    /// <summary>
    /// Scale factors for the arc radius and arrow legs. _MinWeight is added to the weight so a zero
    /// weight still draws a visible arc.
    /// </summary>
    private static double _Radius = 0.4;
    private static double _ArrowSize = 0.10;
    private static double _MinWeight = 0.2;

    public CenterMomentLoadShape(Coordinate canvasCoordinate, double weight, double size, int rotation = 0) : base(size)
    {
        CanvasCoordinate = canvasCoordinate;
        RotateFigure(canvasCoordinate, rotation);

        // The sign only chooses which end carries the arrowhead. All size helpers work with the
        // non-negative Weight.
        if (weight < 0)
        {
            weight = -weight;
            _Inverse = true;
        }

        Weight = weight;
    }

    private bool _Inverse { get; } = false;

    public Coordinate CanvasCoordinate { get; }

    internal double Weight { get; }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var streamGeometry = new StreamGeometry();

        using (var context = streamGeometry.Open())
        {
            // One arrow leg is drawn at 60 degrees using sin and cos. The other leg is drawn
            // straight up by the arrow size.
            double angleRadians = 60.0 * Math.PI / 180.0;
            double sinAngle = Math.Sin(angleRadians);
            double cosAngle = Math.Cos(angleRadians);

            // Both branches draw the same clockwise small arc from the left chord end to the right
            // one. They differ only in where the arrowhead legs start, each leg being its own
            // unfilled, open figure.
            if (!_Inverse)
            {
                context.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()), false, false);
                context.ArcTo(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine()), new Size(GetCircleRadius(), GetCircleRadius()), 0, false, SweepDirection.Clockwise, true, true);
                context.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()), false, false);
                context.LineTo(new Point(CanvasCoordinate.X - GetLineSize() + GetArrowSize() * sinAngle, GetYLine() - GetArrowSize() * cosAngle), true, true);
                context.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()), false, false);
                context.LineTo(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine() - GetArrowSize()), true, true);
            }
            else
            {
                context.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()), false, false);
                context.ArcTo(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine()), new Size(GetCircleRadius(), GetCircleRadius()), 0, false, SweepDirection.Clockwise, true, true);
                context.BeginFigure(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine()), false, false);
                context.LineTo(new Point(CanvasCoordinate.X + GetLineSize() - GetArrowSize() * sinAngle, GetYLine() - GetArrowSize() * cosAngle), true, true);
                context.BeginFigure(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine()), false, false);
                context.LineTo(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine() - GetArrowSize()), true, true);
            }
        }

        return streamGeometry;
    }

    /// <summary>
    /// Example: Size 20 and Weight 1 give 20 × 1.2 × 0.4 = 9.6.
    /// </summary>
    public double GetCircleRadius()
    {
        return Size * (Weight + _MinWeight) * _Radius;
    }

    /// <summary>
    /// The chord is raised by 0.4 of the radius above the centre. With radius 9.6 that is 3.84
    /// units.
    /// </summary>
    public double GetYLine()
    {
        return CanvasCoordinate.Y - GetCircleRadius() * _Radius;
    }

    public double GetArrowSize()
    {
        // The weight counts double here, so the arrowhead grows faster than the arc. Example: Size
        // 20 and Weight 1 give 20 × 2.2 × 0.1 = 4.4.
        return Size * (Weight * 2 + _MinWeight) * _ArrowSize;
    }

    public double GetLineSize()
    {
        // Half the chord length is cos(20°) × radius. For radius 9.6 that is about 9.02, so the
        // arc ends sit about 18 units apart.
        return Math.Cos(Math.PI / 9) * GetCircleRadius();
    }
}
