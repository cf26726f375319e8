/*
 * Draws a distributed load diagram along Y below the first point. At the start and end points it
 * draws arrow legs and horizontal lines whose lengths are size × weight. A line joins the tips of
 * those two lines, and evenly spaced intermediate lines have linearly interpolated lengths and
 * arrow sizes. Positive weights extend the lines left of the first point's X and negative weights
 * extend them right. All geometry is regenerated on each read of DefiningGeometry.
 */
using DaldaVo.Graphics.Library.Helpers;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Loads.Shapes;

internal class DistributedLoadShape : LoadShape
{
    /// <summary>
    /// The initial 48 is always replaced in the constructor by size × 1.3, which is the target
    /// spacing between intermediate lines.
    /// </summary>
    private double MinDistance { get; } = 48;

    private static double _ArrowSize = 0.5;

    public DistributedLoadShape(Coordinate firstCanvasCoordinate, Coordinate secondCanvasCoordinate, double firstWeight, double secondWeight, double size) : base(size)
    {
        CanvasCoordinate1 = firstCanvasCoordinate;
        CanvasCoordinate2 = secondCanvasCoordinate;
        RelativeWeight1 = firstWeight;
        RelativeWeight2 = secondWeight;

        MinDistance = size * 1.3; // Based on arrow size
    }

    private Coordinate CanvasCoordinate1 { get; }

    private Coordinate CanvasCoordinate2 { get; }

    private double RelativeWeight1 { get; }

    private double RelativeWeight2 { get; }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var streamGeometry = new StreamGeometry();
        using (var context = streamGeometry.Open())
        {
            // Arrow legs use each point's own X. The horizontal lines and the closing line all
            // start from CanvasCoordinate1.X, so the diagram is laid out against the first point's
            // X even when the second point's X differs.
            GeometryHelpers.AddArrowLeg(context, CanvasCoordinate1.X, CanvasCoordinate1.Y, GetArrowSize() * RelativeWeight1);
            context.BeginFigure(new(CanvasCoordinate1.X, CanvasCoordinate1.Y), false, true);
            context.LineTo(new(CanvasCoordinate1.X - GetFirstLineSize(), CanvasCoordinate1.Y), true, true);
            GeometryHelpers.AddArrowLeg(context, CanvasCoordinate2.X, CanvasCoordinate2.Y, GetArrowSize() * RelativeWeight2);
            context.BeginFigure(new(CanvasCoordinate1.X, CanvasCoordinate2.Y), false, true);
            context.LineTo(new(CanvasCoordinate1.X - GetSecondLineSize(), CanvasCoordinate2.Y), true, true);
            context.BeginFigure(new(CanvasCoordinate1.X - GetFirstLineSize(), CanvasCoordinate1.Y), false, true);
            context.LineTo(new(CanvasCoordinate1.X - GetSecondLineSize(), CanvasCoordinate2.Y), true, true);

            // Example: Y runs from 0 to 100 and size is 20, so MinDistance is 26 and 100 / 26
            // rounds to 4 divisions. deltaY is then 100 / 5 = 20, putting intermediate lines at Y
            // 20, 40, 60 and 80.
            int divisions = (int)Math.Round(Math.Abs(CanvasCoordinate2.Y - CanvasCoordinate1.Y) / MinDistance);
            double deltaY = (CanvasCoordinate2.Y - CanvasCoordinate1.Y) / (divisions + 1);
            // This is the line-length change per step. With weights 0.5 and 1 and size 20, the
            // lengths run from 10 to 20, deltaWeight is 10 / 100 × 20 = 2, and the intermediate
            // lines are 12, 14, 16 and 18 long.
            double deltaWeight = (GetSecondLineSize() - GetFirstLineSize()) / (CanvasCoordinate2.Y - CanvasCoordinate1.Y) * deltaY;
            // Arrow legs are interpolated the same way. With weights 0.5 and 1 and 4 divisions,
            // each step adds 0.1, giving 0.6 up to 0.9.
            double deltaRelativeWeight = (RelativeWeight2 - RelativeWeight1) / (divisions + 1);
            double newRelativeWeight = RelativeWeight1;
            for (int i = 0; i < divisions; i++)
            {
                newRelativeWeight += deltaRelativeWeight;
                GeometryHelpers.AddArrowLeg(context, CanvasCoordinate1.X, CanvasCoordinate1.Y + deltaY * (i + 1), GetArrowSize() * newRelativeWeight);
                context.BeginFigure(new(CanvasCoordinate1.X, CanvasCoordinate1.Y + deltaY * (i + 1)), false, true);
                context.LineTo(new(CanvasCoordinate1.X - GetFirstLineSize() - deltaWeight * (i + 1), CanvasCoordinate1.Y + deltaY * (i + 1)), true, true);
            }
        }
        return streamGeometry;
    }

    private double GetArrowSize() { return Size * _ArrowSize; }

    private double GetFirstLineSize() { return Size * RelativeWeight1; }

    private double GetSecondLineSize() { return Size * RelativeWeight2; }
}
