/*
 * Draws a row of arrows spaced along Y between two points through
 * GeometryHelpers.AddDistributedNormalArrow. Each arrow spans 85% of one spacing step and is
 * scaled by a weight stepped from the stored first weight toward the second. The two end arrows
 * are drawn first, then the interior ones. Spacing comes from MinDistance, which the constructor
 * sets to size × 1.7.
 */
using DaldaVo.Graphics.Library.Helpers;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Loads.Shapes;

internal class DistributedNormalLoadShape : LoadShape
{
    private double MinDistance { get; } = 48;

    private static double _ArrowSize = 0.5;

    public DistributedNormalLoadShape(Coordinate firstCanvasCoordinate, Coordinate secondCanvasCoordinate, double firstWeight, double secondWeight, double size) : base(size)
    {
        // The coordinates are stored swapped, so drawing starts from the end point, and the
        // weights are swapped with them.
        CanvasCoordinate2 = firstCanvasCoordinate;
        CanvasCoordinate1 = secondCanvasCoordinate;
        RelativeWeight1 = secondWeight;
        RelativeWeight2 = firstWeight;

        MinDistance = size * 1.7; // Based on arrow size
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
            // Example: Y from 0 to 100 with size 20 gives MinDistance 34, so 100 / 34 rounds to 3
            // divisions and deltaY is 25.
            int divisions = (int)Math.Round(Math.Abs(CanvasCoordinate2.Y - CanvasCoordinate1.Y) / MinDistance);

            double deltaRelativeWeight = (RelativeWeight2 - RelativeWeight1) / (divisions + 1);
            double deltaY = Math.Abs(CanvasCoordinate2.Y - CanvasCoordinate1.Y) / (divisions + 1);
            double newRelativeWeight = RelativeWeight1;
            double yInterpolationFactor = 0.85;

            // The first arrow runs from Y1 down 0.85 × deltaY. The second ends exactly at Y2 and
            // starts 0.85 × deltaY above it, at 78.75 in the example.
            GeometryHelpers.AddDistributedNormalArrow(context, CanvasCoordinate1.X, CanvasCoordinate1.Y, CanvasCoordinate1.Y + deltaY * yInterpolationFactor, GetArrowSize() * newRelativeWeight);
            GeometryHelpers.AddDistributedNormalArrow(context, CanvasCoordinate2.X, CanvasCoordinate2.Y - deltaY * yInterpolationFactor, CanvasCoordinate2.Y, GetArrowSize() * RelativeWeight2);

            // The loop runs for i = 1 up to divisions - 1, adding divisions - 1 interior arrows.
            // Three divisions give arrows starting at Y 25 and 50, so four arrows in total. The
            // i-th interior arrow gets weight RelativeWeight1 plus i steps.
            for (double i = 1; i < divisions - 0.5; i++)
            {
                newRelativeWeight += deltaRelativeWeight;
                GeometryHelpers.AddDistributedNormalArrow(context, CanvasCoordinate1.X, CanvasCoordinate1.Y + deltaY * (i + 0), CanvasCoordinate1.Y + deltaY * (i + yInterpolationFactor), GetArrowSize() * newRelativeWeight);
            }
        }
        return streamGeometry;
    }

    private double GetArrowSize() { return Size * _ArrowSize; }
}
