/*
 * Builds a rotational spring support symbol: a spiral at ReferenceCoordinate, a straight line down
 * to Y + Size and a hatched base. Everything is written into one StreamGeometry each time
 * DefiningGeometry is read. Its PositionType mapping accepts Intermediate as well as Start and
 * End. The drawing stays unrotated; only GetReactionPoint goes through
 * RotateAboutReferenceCoordinate.
 */
namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

using System;
using System.Windows;
using System.Windows.Media;
using Enums;
using Helpers;

// -14/15 ROTATIONAL SPRINGS, VERTICALLY FIXED

/// <summary>
/// Rotational springs with vertical translation hinged, aka rotationally-springed support
/// </summary>
internal class VerticallyFixedRotationalSpringSupportShape : SupportShape
{
    private const double _bottomLineWidthRatio = 1.5;
    private const int _numberOfLines = 6;
    private const double _lineHeightRatio = (double)1 / 6;

    private const double _SpiralRatio = (double)1 / 3;

    /// <summary>
    /// Start maps to 0, Intermediate to -90 and End to 180; any other value throws at construction.
    /// </summary>
    private static double GetRotation(PositionType positionType)
    {
        return positionType switch
        {
            PositionType.Start => 0,
            PositionType.Intermediate => -90,
            PositionType.End => 180,
            _ => throw new Exception($"Unknown positionType - {positionType}")
        };
    }

    internal VerticallyFixedRotationalSpringSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
    {
    }

    internal VerticallyFixedRotationalSpringSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();

        using (var gc = resultGeometry.Open())
        {
            // The spiral is sized Size/3, which is 20 for Size 60.
            GeometryHelpers.AddSpiral(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetSpiralSize());
            // LineTo appends to the figure that AddSpiral left current, so the stem down to the
            // base depends on this call order.
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size), true, true);

            // THIS IS THE WIDTH OF ENTIRE REACTION POINT
            var xLeftExtreme = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
            // Together with the line above, the base spans X ± 0.433·Size: Size/tan60° × 1.5,
            // halved for each side.
            var xRightExtreme = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
            var yValue = ReferenceCoordinate.Y + Size;
            GeometryHelpers.AddSupportLine(gc, xLeftExtreme, xRightExtreme, yValue, GetLineHeight(), _numberOfLines);
        }

        return resultGeometry;
    }

    private double GetFigureHalfWidth()
    {
        return Size / Math.Tan((Math.PI / 180) * 60.0);
    }

    private double GetBottomLineHalfWidth()
    {
        return GetFigureHalfWidth() * _bottomLineWidthRatio;
    }

    private double GetSpiralSize()
    {
        return Size * _SpiralRatio;
    }

    private double GetLineHeight()
    {
        return _lineHeightRatio * Size;
    }

    internal override Coordinate GetReactionPoint()
    {
        // Base at Y + Size, hatch height Size/6 and a fixed 5 give (X, Y + 75) for Size 60, before
        // rotation.
        var yPoint = ReferenceCoordinate.Y + Size + GetLineHeight() + 5;
        var xPoint = ReferenceCoordinate.X;
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
