/*
 * Draws a moment load as a WPF shape: an arc over the load point with a two-stroke arrowhead at
 * one end, sized by the load's magnitude. The constructor records the point, turns a negative
 * weight into its magnitude plus the Inverse flag, and applies the rotation. The geometry is
 * rebuilt from these values each time DefiningGeometry is read. The radius, arrow size and arc
 * half-width all derive from Size and RelativeWeight through the helper methods at the end.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Loads.Shapes;

internal class MomentLoadShape : LoadShape
{
    /// <summary>
    /// These are scale factors: the arc radius is 0.4 of Size and the arrow 0.1, each further
    /// multiplied by a weight term.
    /// </summary>
    static double _Radius = 0.4;
    static double _ArrowSize = 0.1;

    bool Inverse
    {
        get;
    } = false;

    public MomentLoadShape(Coordinate canvasCoordinate, double Weight, double size, int rotation = 0) : base(size)
    {
        this.CanvasCoordinate = canvasCoordinate;

        // The sign only picks which end carries the arrowhead; every dimension uses the magnitude.
        if (Weight < 0.0)
        {
            Weight = -Weight;
            this.Inverse = true;
        }

        this.RelativeWeight = Weight;

        this.RotateFigure(this.CanvasCoordinate, rotation);
    }

    Coordinate CanvasCoordinate { get; }

    double RelativeWeight
    {
        get;
    }

    protected override Geometry DefiningGeometry
    {
        get => this.GenerateGeometry();
    }

    Geometry GenerateGeometry()
    {
        StreamGeometry geometry = new();

        using (StreamGeometryContext ctx = geometry.Open())
        {
            // Both branches draw the same clockwise arc and differ only in whether the arrowhead
            // sits at its left or right end.
            if (Inverse.Equals(false))
            {
                double arrowAngle = Math.PI / 3;
                // One arrow stroke leaves the arc end 60 degrees from vertical (sin and cos of
                // pi/3) and the other goes straight up. Both strokes are GetArrowSize long.
                double arrowHalfBase = Math.Sin(arrowAngle);
                double arrowHeight = Math.Cos(arrowAngle);

                ctx.BeginFigure(new(this.CanvasCoordinate.X - this.GetLineSize(), this.GetYLine()), false, false);
                ctx.ArcTo(new(this.CanvasCoordinate.X + this.GetLineSize(), this.GetYLine()), new(this.GetCircleRadius(), this.GetCircleRadius()), 0.0, false, SweepDirection.Clockwise, true, true);

                //Arrow On the left side
                ctx.BeginFigure(new(this.CanvasCoordinate.X - this.GetLineSize(), this.GetYLine()), false, false);
                ctx.LineTo(new(this.CanvasCoordinate.X - this.GetLineSize() + this.GetArrowSize() * arrowHalfBase, this.GetYLine() - this.GetArrowSize() * arrowHeight), true, true);
                //Arrow
                ctx.BeginFigure(new(this.CanvasCoordinate.X - this.GetLineSize(), this.GetYLine()), false, false);
                ctx.LineTo(new(this.CanvasCoordinate.X - this.GetLineSize(), this.GetYLine() - this.GetArrowSize()), true, true);
            }
            else
            {
                double arrowAngle = Math.PI / 3;
                double arrowHalfBase = Math.Sin(arrowAngle);
                double arrowHeight = Math.Cos(arrowAngle);
                
                ctx.BeginFigure(new(this.CanvasCoordinate.X - this.GetLineSize(), this.GetYLine()), false, false);
                ctx.ArcTo(new(this.CanvasCoordinate.X + this.GetLineSize(), this.GetYLine()), new(this.GetCircleRadius(), this.GetCircleRadius()), 0.0, false, SweepDirection.Clockwise, true, true);

                //Arrow On the right side
                ctx.BeginFigure(new(this.CanvasCoordinate.X + this.GetLineSize(), this.GetYLine()), false, false);
                ctx.LineTo(new(this.CanvasCoordinate.X + this.GetLineSize() - this.GetArrowSize() * arrowHalfBase, this.GetYLine() - this.GetArrowSize() * arrowHeight), true, true);
                //Arrow
                ctx.BeginFigure(new(this.CanvasCoordinate.X + this.GetLineSize(), this.GetYLine()), false, false);
                ctx.LineTo(new(this.CanvasCoordinate.X + this.GetLineSize(), this.GetYLine() - this.GetArrowSize()), true, true);
            }
        }
        return geometry;
    }

    double GetCircleRadius()
    {
        // With Size 1 and weight 1 this gives 1 × 1.2 × 0.4 = 0.48. A weight of 0 still gives
        // 0.08, so the arc never shrinks to nothing.
        return this.Size * (this.RelativeWeight + 0.2) * MomentLoadShape._Radius;
    }

    double GetYLine()
    {
        // The arc's chord lies 0.9 radius above the load point, e.g. Y − 0.432 for radius 0.48.
        return this.CanvasCoordinate.Y - this.GetCircleRadius() * 0.9;
    }

    double GetArrowSize()
    {
        return this.Size * (this.RelativeWeight + 0.5) * MomentLoadShape._ArrowSize;
    }

    double GetLineSize()
    {
        // This is half the chord: cos(pi/9), about 0.94 of the radius. The chord is therefore
        // shorter than the diameter, and the small arc is drawn.
        return Math.Cos(Math.PI / 9) * (this.GetCircleRadius() + 0.0);
    }
}
