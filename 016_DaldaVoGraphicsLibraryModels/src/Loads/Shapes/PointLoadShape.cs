/*
 * Draws a point load as a WPF shape: a triangular arrowhead and a shaft whose length is Size times
 * the weight, rotated about the reference point at construction.
 */
using DaldaVo.Graphics.Library.Helpers;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Loads.Shapes;

internal class PointLoadShape : LoadShape
{
    static double _ArrowSize = 0.2;

    public PointLoadShape(Coordinate canvasCoordinate, double weight, double size, double rotation = 0) : base(size)
    {
        this.ReferenceCoordinate = canvasCoordinate;
        this.Weight = weight;
        this.RotateFigure(this.ReferenceCoordinate, rotation);
    }

    Coordinate ReferenceCoordinate
    {
        get;
    }

    double Weight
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

            // For a positive weight the tip sits on the reference point and the shaft runs up from
            // the arrow's base. For example, Size 10 and weight 2 give an arrow of 2 and a shaft
            // from Y−2 to Y−22.
            if (this.Weight > 0)
            {
                GeometryHelpers.AddTriangleArrow(ctx, this.ReferenceCoordinate.X, this.ReferenceCoordinate.Y, this.GetArrowSize(), false);
                ctx.BeginFigure(new(this.ReferenceCoordinate.X, this.ReferenceCoordinate.Y - this.GetArrowSize()), false, true);
                ctx.LineTo(new(this.ReferenceCoordinate.X, this.ReferenceCoordinate.Y - this.GetArrowSize() - this.GetLineSize()), true, true);
            }
            else
            {
                // For a zero or negative weight GetLineSize is zero or negative, so the arrow is
                // placed at or above the point and the shaft runs down to it; weight −2 puts the
                // arrow at Y−20.
                GeometryHelpers.AddTriangleArrow(ctx, this.ReferenceCoordinate.X, this.ReferenceCoordinate.Y + this.GetLineSize(), this.GetArrowSize(), true);
                ctx.BeginFigure(new(this.ReferenceCoordinate.X, this.ReferenceCoordinate.Y + this.GetLineSize()), false, true);
                ctx.LineTo(new(this.ReferenceCoordinate.X, this.ReferenceCoordinate.Y), true, true);
            }
        }
        return geometry;
    }

    double GetArrowSize()
    {
        return this.Size * PointLoadShape._ArrowSize;
    }

    double GetLineSize()
    {
        return this.Size * this.Weight;
    }
}
