/*
 * Draws a moment reaction as an open arc with a two-stroke arrowhead at one end, plus a label. The
 * constructor rotates the figure about the canvas coordinate, folds a negative weight into a
 * positive Weight and sets _Inverse, which moves the arrowhead from the left end of the arc to the
 * right end. All sizes come from Size and Weight through GetCircleRadius, GetArrowSize and
 * GetLineSize, and the geometry is rebuilt from them whenever DefiningGeometry is read. The label
 * TextBlock is created and positioned here but not added to any canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DaldaVo.Graphics.Library.Extensions;
using DaldaVo.Graphics.Library.Helpers;
using DaldaVo.Graphics.Library.Models.Loads.Shapes;
using Canvas = System.Windows.Controls.Canvas;

namespace DaldaVo.Graphics.Library.Models.Reaction.Shapes;

internal class CenterMomentReactionShape : LoadShape
{
    /// <summary>
    /// Factors multiplied by Size; _MinWeight is added to the weight so the arc and arrowhead keep
    /// a visible size even when the weight is near zero.
    /// </summary>
    private static double _Radius = 0.4;
    private static double _ArrowSize = 0.1;
    private static double _MinWeight = 0.2;

    private bool _Inverse { get; } = false;

    private double FontSize { get; } = 15;

    public CenterMomentReactionShape(Coordinate canvasCoordinate, double weight, double size,
        double rotation = 0, string text = "")
                : base(size)
    {
        CanvasCoordinate = canvasCoordinate;
        RotateFigure(canvasCoordinate, rotation);

        // Example: weight -0.5 is stored as Weight 0.5 with _Inverse true, so Weight is never
        // negative once the constructor has finished.
        if (weight < 0)
        {
            weight = -weight;
            _Inverse = true;
        }

        Weight = weight;

        SetBrushesAsReaction();

        TextBlock = DrawText(text, rotation);
    }

    internal TextBlock TextBlock { get; }
    public Coordinate CanvasCoordinate { get; }
    internal double Weight { get; }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var streamGeometry = new StreamGeometry();
        using (var geometryContext = streamGeometry.Open())
        {
            // A 60-degree angle gives sin of about 0.866 and cos of 0.5, which set the slant of
            // one of the two arrowhead strokes.
            var arcAngle = Math.PI / 3;
            var sinArrow = (Math.Sin(arcAngle));
            var cosArrow = (Math.Cos(arcAngle));

            if (!_Inverse)
            {


                // Both branches draw the same clockwise small arc between the two chord ends at
                // GetYLine; only the end that carries the arrowhead differs.
                geometryContext.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()),
                    false, false);
                geometryContext.ArcTo(
                    new System.Windows.Point(CanvasCoordinate.X + GetLineSize(), GetYLine()),
                    new System.Windows.Size(GetCircleRadius(), GetCircleRadius()), 0,
                    false,
                    System.Windows.Media.SweepDirection.Clockwise, true, true);

                // The arrowhead on the left end is made of two separate open, unfilled strokes:
                // one slanted and one vertical, both pointing up.
                geometryContext.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()),
                    false, false);
                geometryContext.LineTo(new Point(CanvasCoordinate.X - GetLineSize() + GetArrowSize() * sinArrow, GetYLine() - GetArrowSize() * cosArrow),
                    true, true);

                geometryContext.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()),
                    false, false);
                geometryContext.LineTo(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine() - GetArrowSize()),
                    true, true);
            }
            else
            {


                geometryContext.BeginFigure(new Point(CanvasCoordinate.X - GetLineSize(), GetYLine()),
                    false, false);
                geometryContext.ArcTo(
                    new System.Windows.Point(CanvasCoordinate.X + GetLineSize(), GetYLine()),
                    new System.Windows.Size(GetCircleRadius(), GetCircleRadius()), 0,
                    false,
                    System.Windows.Media.SweepDirection.Clockwise, true, true);

                // Inverse case: the same two strokes, mirrored in x and drawn on the right end of
                // the arc.
                geometryContext.BeginFigure(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine()),
                    false, false);
                geometryContext.LineTo(new Point(CanvasCoordinate.X + GetLineSize() - GetArrowSize() * sinArrow, GetYLine() - GetArrowSize() * cosArrow),
                    true, true);

                geometryContext.BeginFigure(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine()),
                    false, false);
                geometryContext.LineTo(new Point(CanvasCoordinate.X + GetLineSize(), GetYLine() - GetArrowSize()),
                    true, true);
            }
        }

        return streamGeometry;
    }

    public double GetCircleRadius()
    {
        // Example: Size 100 and Weight 1 give 100 * 1.2 * 0.4 = 48.
        return (Size * (Weight + _MinWeight)) * _Radius;
    }

    public double GetYLine()
    {
        // The chord sits above the center by 0.4 of the radius; with radius 48 it lies at Y -
        // 19.2.
        return CanvasCoordinate.Y - GetCircleRadius() * _Radius;
    }

    public double GetArrowSize()
    {
        // Weight counts double here; Size 100 and Weight 1 give 100 * 2.2 * 0.1 = 22.
        return (Size * ((Weight * 2) + _MinWeight)) * _ArrowSize;
    }

    public double GetLineSize()
    {
        // Half-width of the chord is cos 20° (about 0.94) times the radius, so a radius of 48 puts
        // the arc ends at about X ± 45.1.
        return Math.Cos(20 * Math.PI / 180) * GetCircleRadius();
    }

    /// <summary>
    /// The label is placed GetLineSize + GetArrowSize away from the point; x uses the sine and y
    /// the cosine of the angle, so 0 puts it above the point, 90 to the right and 180 below.
    /// </summary>
    private TextBlock DrawText(string text, double angle = 0)
    {
        var textblock = CreateTextBlock(text);
        var textAheadOffset = textblock.MeasureString().Height / 1.9;

        // At angle 0 the whole text height is lifted so the text sits above the point; at ±180 its
        // top edge sits at the point; any other angle lifts it by a little over half its height.
        if (angle == 0)
        {
            textAheadOffset = textblock.MeasureString().Height;
        }
        else if (angle == 180 || angle == -180 || angle == 0)
        {
            textAheadOffset = 0;
        }

        Canvas.SetTop(textblock, CanvasCoordinate!.Y - GetYRotation((GetLineSize() + GetArrowSize()), angle) - textAheadOffset);

        double textShift = 0;

        // Text is centered horizontally for vertical directions and right-aligned for angles below
        // 0 or above 180; for every other angle its left edge starts at the point.
        if (angle is 180 || angle == 0 || angle == -180)
        {
            textShift = -textblock.MeasureString().Width / 2;
        }
        else if(angle > 180 || angle < 0)
        {
            textShift = -textblock.MeasureString().Width;
        }

        if (Weight > 0)
        {
            Canvas.SetLeft(textblock, CanvasCoordinate!.X + GetXRotation((GetLineSize() + GetArrowSize()), angle) + textShift);
        }
        else
        {
            Canvas.SetLeft(textblock, CanvasCoordinate!.X + GetXRotation((GetLineSize() - GetArrowSize()), angle) + textShift);
        }

        return textblock;
    }

    /// <summary>
    /// The absolute value makes the angle alone decide the direction.
    /// </summary>
    private double GetXRotation(double input, double angle)
    {
        return Math.Abs(input) * (Math.Sin(angle * Math.PI / 180));
    }

    private double GetYRotation(double input, double angle)
    {
        return Math.Abs(input) * (Math.Cos(angle * Math.PI / 180)); 
    }

    /// <summary>
    /// The font size is the fixed 15, and the text is passed through SetTextWithSubscript before it
    /// is assigned.
    /// </summary>
    private TextBlock CreateTextBlock(string text)
    {
        var textBlock = new TextBlock();
        textBlock.Foreground = System.Windows.Media.Brushes.Black;
        if (FontSize != 0)
        {
            textBlock.FontSize = FontSize;
        }
        textBlock.Text = textBlock.SetTextWithSubscript(text);
        return textBlock;
    }
}
