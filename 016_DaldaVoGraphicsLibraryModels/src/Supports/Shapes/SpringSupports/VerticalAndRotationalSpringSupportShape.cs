/*
 * Builds a vertical support symbol: a spiral at ReferenceCoordinate, a spring below it, a line
 * down to Y + Size and a hatched base there. Everything goes into one StreamGeometry that is
 * rebuilt whenever DefiningGeometry is read. The drawing itself is unrotated. The rotation from
 * the constructor, given directly or derived from Start or End, is held by the base class and is
 * applied here only to the reaction point.
 */
namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

using System;
using System.Windows;
using System.Windows.Media;
using Enums;
using Helpers;

/// <summary>
/// Vertical translation spring combined with a rotational spring.
/// </summary>
internal class VerticalAndRotationalSpringSupportShape : SupportShape
{
    private const double _bottomLineWidthRatio = 1.5;
    private const int _numberOfLines = 6;
    private const double _lineHeightRatio = (double)1 / 6;

    private const double _SpiralRatio = (double)1 / 3;

    /// <summary>
    /// Start maps to 0 and End maps to 180; Intermediate or any other value throws.
    /// </summary>
    private static double GetRotation(PositionType positionType)
    {
        return positionType switch
        {
            PositionType.Start => 0,
            PositionType.End => 180,
            _ => throw new Exception($"Unknown positionType - {positionType}")
        };
    }

    internal VerticalAndRotationalSpringSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
    {
    }

    internal VerticalAndRotationalSpringSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();

        using (var gc = resultGeometry.Open())
        {
            GeometryHelpers.AddSpiral(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetSpiralSize());
            // The spring starts 1.25 × the spiral size below the reference, which is 5/12·Size (25
            // for Size 60). It reuses the spiral size, Size/3, as its own size.
            GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + GetSpiralBottom(), GetSpiralSize());
            // LineTo continues the figure that AddSpring left current, carrying the stem down to
            // the base line at Y + Size.
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size), true, true);

            // THIS IS THE WIDTH OF ENTIRE REACTION POINT
            var xLeftExtreme = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
            // Together with the line above, the base spans X ± GetBottomLineHalfWidth()/2, about
            // 0.866·Size overall (±25.98 for Size 60).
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

    private double GetSpiralBottom()
    {
        return Size * _SpiralRatio * 1.25;
    }
    private double GetLineHeight()
    {
        return _lineHeightRatio * Size;
    }

    internal override Coordinate GetReactionPoint()
    {
        // Base depth Size, hatch height Size/6 and a fixed 5: for Size 60 the unrotated point is
        // (X, Y + 75).
        var yPoint = ReferenceCoordinate.Y + Size + GetLineHeight() + 5;
        var xPoint = ReferenceCoordinate.X;
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
