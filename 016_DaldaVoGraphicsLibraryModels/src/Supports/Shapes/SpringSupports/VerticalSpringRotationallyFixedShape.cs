/*
 * Builds a vertical spring support capped by a rectangle at ReferenceCoordinate. A short stem
 * leads from the rectangle into a spring, then a line runs down to Y + Size, where a hatched base
 * is drawn. All of it is emitted into one StreamGeometry each time DefiningGeometry is read. The
 * drawing stays unrotated; only GetReactionPoint passes its point through
 * RotateAboutReferenceCoordinate, using the rotation held by the base class.
 */
namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

using System;
using System.Windows;
using System.Windows.Media;
using Enums;
using Helpers;

/// <summary>
/// Vertical chambara
/// </summary>
internal class VerticalSpringRotationallyFixedShape : SupportShape
{
    private const double _bottomLineWidthRatio = 1.5;
    private const int _numberOfLines = 6;
    private const double _lineHeightRatio = (double)1 / 6;
    private const double _SpringRatio = 0.40;

    /// <summary>
    /// Start gives 0 and End gives 180; Intermediate and any other value throw.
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

    internal VerticalSpringRotationallyFixedShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
    {
    }

    internal VerticalSpringRotationallyFixedShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();

        using (var gc = resultGeometry.Open())
        {
            // AddRectangle receives Size/4 and GetBottomLineHalfWidth() (≈0.866·Size) as its two
            // dimensions; with Size 60 those are 15 and 51.96.
            GeometryHelpers.AddRectangle(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size / 4, GetBottomLineHalfWidth());
            // A new filled, unclosed figure starts the stem at Y + Size/4, the first dimension
            // passed to AddRectangle. The stem runs to the top of the spring at Y + Size/3, which
            // is 15 to 20 for Size 60.
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 4), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
            GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, Size * _SpringRatio);
            // Continues whatever figure AddSpring left current, down to the base at Y + Size.
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size), true, true);

            // THIS IS THE WIDTH OF ENTIRE REACTION POINT
            var xLeftExtreme = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
            var xRightExtreme = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
            var yValue = ReferenceCoordinate.Y + Size;
            // The base spans X ± GetBottomLineHalfWidth()/2, about 0.866·Size in total, with
            // hatches Size/6 high.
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
    private double GetLineHeight()
    {
        return _lineHeightRatio * Size;
    }

    internal override Coordinate GetReactionPoint()
    {
        // Base depth plus hatch height plus a fixed 5 gives (X, Y + 75) for Size 60, before
        // rotation about ReferenceCoordinate.
        var yPoint = ReferenceCoordinate.Y + Size + GetLineHeight() + 5;
        var xPoint = ReferenceCoordinate.X;
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
