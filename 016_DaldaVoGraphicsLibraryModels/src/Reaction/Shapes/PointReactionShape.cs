/*
 * Draws one reaction arrow, a triangle arrowhead plus a straight shaft of length Size * Weight,
 * first laid out along the vertical through the reference point and then rotated about that point.
 * The sign of Weight decides which end of the shaft carries the arrowhead, and the center flag
 * shifts the whole figure so it straddles the point. A label TextBlock is positioned past the far
 * end of the arrow along the rotated direction and is exposed for the caller to place on a canvas.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using DaldaVo.Graphics.Library.Extensions;
using DaldaVo.Graphics.Library.Helpers;
using DaldaVo.Graphics.Library.Models.Loads.Shapes;
using Canvas = System.Windows.Controls.Canvas;

namespace DaldaVo.Graphics.Library.Models.Reaction.Shapes;

internal class PointReactionShape : LoadShape
{
    /// <summary>
    /// The arrowhead length is a fixed 0.2 of Size and does not depend on Weight.
    /// </summary>
    private static double _ArrowSize = 0.2;

    private double FontSize { get; } = 15;

    public PointReactionShape(Coordinate canvasCoordinate,
        double weight, double size, double rotation = 0, string text = "", bool center = false)
            : base(size)
    {
        ReferenceCoordinate = canvasCoordinate;
        // Weight keeps its sign, so GetLineSize can be negative.
        Weight = weight;
        CenterReaction = center;
        RotateFigure(ReferenceCoordinate, rotation);

        SetBrushesAsReaction();

        TextBlock = DrawText(text, rotation);
    }

    internal TextBlock TextBlock { get; }
    private Coordinate ReferenceCoordinate { get; }

    private double Weight { get; }

    private bool CenterReaction { get; }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var streamGeometry = new StreamGeometry();
        using (var geometryContext = streamGeometry.Open())
        {
            // Example with a positive weight, arrowhead 20 and shaft 50: center is 35, so the
            // figure spans Y - 35 to Y + 35 instead of ending at Y.
            var center = CenterReaction ? GetFullLenght() / 2 : 0;

            // Positive weight: the arrowhead is placed at the reference point, and the shaft rises
            // from Y - arrow by a further Size * Weight.
            if (Weight > 0)
            {
                GeometryHelpers.AddTriangleArrow(geometryContext, ReferenceCoordinate.X, ReferenceCoordinate.Y + center, GetArrowSize(), false);

                geometryContext.BeginFigure(
                    new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y - GetArrowSize() + center), false, true);
                geometryContext.LineTo(
                    new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y - GetArrowSize() - GetLineSize() + center), true, true);
            }
            else
            {
                // Negative weight: Y + GetLineSize lies above the point, so the arrowhead is
                // placed there with the reversed flag, and the shaft runs from it back down to the
                // reference point.
                GeometryHelpers.AddTriangleArrow(geometryContext, ReferenceCoordinate.X, ReferenceCoordinate.Y + GetLineSize() + center, GetArrowSize(), true);

                geometryContext.BeginFigure(
                    new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + GetLineSize() + center), false, true);
                geometryContext.LineTo(
                    new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + center), true, true);
            }
        }

        return streamGeometry;
    }

    private double GetArrowSize()
    {
        return (Size * _ArrowSize);
    }

    private double GetLineSize()
    {
        // Signed; Size 100 and Weight -0.5 give -50.
        return (Size * Weight);
    }

    private double GetFullLenght()
    {
        // Always the unsigned total length; Size 100 and Weight -0.5 give 20 + 50 = 70.
        return GetArrowSize() + Math.Abs(GetLineSize());
    }
    
    private TextBlock DrawText(string text, double angle = 0)
    {
        var textblock = CreateTextBlock(text);
        var textAheadOffset = textblock.MeasureString().Height / 1.9;

        // At angle 0 the full text height is lifted; at ±180 there is no lift; other angles lift
        // by a little over half the height.
        if (angle == 0)
        {
            textAheadOffset = textblock.MeasureString().Height;
        }
        else if (angle == 180 || angle == -180 || angle == 0)
        {
            textAheadOffset = 0;
        }

        // The label goes past the arrow along the rotated direction, using the full unsigned
        // length of the arrow.
        Canvas.SetTop(textblock, ReferenceCoordinate!.Y - GetYRotation(GetFullLenght(), angle) - textAheadOffset);

        double textShift = 0;

        // The label is centered for vertical directions and right-aligned for angles below 0 or
        // above 180.
        if (angle is 180 || angle == 0 || angle == -180)
        {
            textShift = -textblock.MeasureString().Width / 2;
        }
        else if(angle > 180 || angle < 0)
        {
            textShift = -textblock.MeasureString().Width;
        }

        // Both branches reach the full length after the absolute value in GetXRotation: Size 100
        // and Weight -0.5 give |-50 - 20| = 70.
        if (Weight > 0)
        {
            Canvas.SetLeft(textblock, ReferenceCoordinate!.X + GetXRotation((GetLineSize() + GetArrowSize()), angle) + textShift);
        }
        else
        {
            Canvas.SetLeft(textblock, ReferenceCoordinate!.X + GetXRotation((GetLineSize() - GetArrowSize()), angle) + textShift);
        }

        return textblock;
    }

    private double GetXRotation(double input, double angle)
    {
        return Math.Abs(input) * (Math.Sin(angle * Math.PI / 180));
    }

    private double GetYRotation(double input, double angle)
    {
        return Math.Abs(input) * (Math.Cos(angle * Math.PI / 180));
    }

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
