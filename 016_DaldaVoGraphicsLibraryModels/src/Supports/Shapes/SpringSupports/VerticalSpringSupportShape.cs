/*
 * Builds a plain vertical spring support: a stem from ReferenceCoordinate, a spring sized
 * 0.4·Size, a line down to Y + Size and a hatched base there. All of it is emitted in one pass
 * into a StreamGeometry that is recreated on each read of DefiningGeometry. The base class keeps
 * the rotation given at construction, either directly or through Start or End; here only
 * GetReactionPoint applies it.
 */
namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

using System;
using System.Windows;
using System.Windows.Media;
using Enums;
using Helpers;

// -5/6- VERTICAL SPRING
/// <summary>
/// Vertical support in which translation both ways is controlled by Spring. Both rotations are free.
/// </summary>
internal class VerticalSpringSupportShape : SupportShape
{
    private const double _bottomLineWidthRatio = 1.5;
    private const int _numberOfLines = 6;
    private const double _lineHeightRatio = (double)1 / 6;

    private const double _SpringRatio = 0.40;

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

    internal VerticalSpringSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
    {
    }

    internal VerticalSpringSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();

        using (var gc = resultGeometry.Open())
        {
            // Opens a filled, unclosed figure. The stem covers the first third of Size, so the
            // spring begins at Y + Size/3, which is 20 for Size 60.
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
            GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, Size * _SpringRatio);
            // LineTo extends the figure that is current after AddSpring down to Y + Size, where
            // the hatched base is drawn.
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
    private double GetLineHeight()
    {
        return _lineHeightRatio * Size;
    }

    internal override Coordinate GetReactionPoint()
    {
        // Adds base depth Size, hatch height Size/6 and a fixed 5, then rotates the point about
        // ReferenceCoordinate; for Size 60 the unrotated point is (X, Y + 75).
        var yPoint = ReferenceCoordinate.Y + Size + GetLineHeight() + 5;
        var xPoint = ReferenceCoordinate.X;
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
