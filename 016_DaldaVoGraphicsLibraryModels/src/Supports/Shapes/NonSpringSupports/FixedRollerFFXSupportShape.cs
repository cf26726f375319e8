/*
 * Builds the outline of a square support as one WPF StreamGeometry, rebuilt each time
 * DefiningGeometry is read. The square has an upright post on each side, hatched on its outer
 * side, and four small circles just inside the posts. Two more circles sit under the square, above
 * a base bar with hatching. GenerateGeometry draws all of it in unrotated coordinates, measured
 * from ReferenceCoordinate and scaled by Size. The rotation given at construction, directly or
 * through a PositionType, goes only to the base class. GetReactionPoint computes a point just
 * below the bottom hatching in the same unrotated frame and passes it to
 * RotateAboutReferenceCoordinate.
 */
namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;

using System;
using System.Windows;
using System.Windows.Media;
using Enums;
using Helpers;

// -8 FIXED ROLLER FREE
/** Support which has 1 reaction in translation X and free rotation, It could be supporting member or it could be in ground. e.g. Pillar rest on cubical foundation
*                       |
*                   O{\}|/{\}o
*                   O {\}/ { \o
*                    }{/_\{
*                       o      
*/
internal class FixedRollerFFXSupportShape : SupportShape
{
    /// <summary>
    /// _numberOfLines sets only the hatch count passed to AddSupportLine under the base bar; the
    /// side hatches use their own loop count of 6.
    /// </summary>
    private const int _numberOfLines = 6;
    private const double _lineHeightRatio = (double)1 / 6;
    /// <summary>
    /// Maps a position to a rotation in degrees: Start gives 0, Intermediate gives -90 and End
    /// gives 180. Any other enum value throws, so an unmapped position fails at construction time.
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
    internal FixedRollerFFXSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
    {
    }
    /// <summary>
    /// Takes any rotation angle directly, which bypasses the PositionType mapping and its
    /// exception.
    /// </summary>
    internal FixedRollerFFXSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();
        using (var gc = resultGeometry.Open())
        {
            GeometryHelpers.AddSquare(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size);
            // Both offsets scale with Size. With Size 30 the posts sit 24 left and right of
            // ReferenceCoordinate.X and run from Y+6 to Y+36.
            var padding = Size * 0.8;
            var paddingTop = Size * 0.2;
            GeometryHelpers.AddVerticalLine(gc, ReferenceCoordinate.X + padding, ReferenceCoordinate.Y + paddingTop, ReferenceCoordinate.Y + Size + paddingTop);
            GeometryHelpers.AddVerticalLine(gc, ReferenceCoordinate.X - padding, ReferenceCoordinate.Y + paddingTop, ReferenceCoordinate.Y + Size + paddingTop);

            // ADD HATCHED LINE TO MENTION THAT THESE LINES ARE FIXED
            var increment = Size / 5;
            var hatchedLineWidth = _lineHeightRatio * Size;
            // Six hatches spaced Size/5 apart cover the post from end to end: i = 0..5 gives
            // offsets paddingTop through paddingTop + Size. With Size 30 they start at Y+6, 12,
            // ..., 36, and each slants 5 outward and 5 toward larger Y.
            for (var i = 0; i < 6; i++)
            {
                gc.BeginFigure(new Point(ReferenceCoordinate.X + padding, ReferenceCoordinate.Y + paddingTop + increment * i), false, true); // KEEP THE FIGURE OPEN HENCE FALSE
                gc.LineTo(new Point(ReferenceCoordinate.X + padding + hatchedLineWidth, ReferenceCoordinate.Y + paddingTop + increment * i + hatchedLineWidth), true, true);
                gc.BeginFigure(new Point(ReferenceCoordinate.X - padding, ReferenceCoordinate.Y + paddingTop + increment * i), false, true); // KEEP THE FIGURE OPEN HENCE FALSE
                gc.LineTo(new Point(ReferenceCoordinate.X - padding - hatchedLineWidth, ReferenceCoordinate.Y + paddingTop + increment * i + hatchedLineWidth), true, true);
            }

            // The four circles have diameter 0.3·Size and are shifted half a diameter inward from
            // the post lines. The upper pair is centred half a diameter below paddingTop; the
            // lower pair is centred at Y + padding.
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X - padding + GetCircleDiameter() / 2, ReferenceCoordinate.Y + GetCircleDiameter() / 2 + paddingTop, GetCircleDiameter());
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X - padding + GetCircleDiameter() / 2, ReferenceCoordinate.Y + padding, GetCircleDiameter());
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X + padding - GetCircleDiameter() / 2, ReferenceCoordinate.Y + GetCircleDiameter() / 2 + paddingTop, GetCircleDiameter());
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X + padding - GetCircleDiameter() / 2, ReferenceCoordinate.Y + padding, GetCircleDiameter());

            
            // The base bar is Size wide and lies at Y + Size + diameter. The two circles drawn
            // last are centred half a diameter below the square's bottom, so they fall between the
            // square and this bar. The bottom hatching hangs from the bar's Y.
            GeometryHelpers.AddHorizontalLine(gc, ReferenceCoordinate.X - Size * 0.5, ReferenceCoordinate.X + Size * 0.5, ReferenceCoordinate.Y + Size + GetCircleDiameter());
            GeometryHelpers.AddSupportLine(gc, ReferenceCoordinate.X - Size * 0.5, ReferenceCoordinate.X + Size * 0.5, ReferenceCoordinate.Y + Size + GetCircleDiameter(), GetLineHeight(), _numberOfLines);

            // ADD TWO CIRCLES ON BOTH EXTREMES
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X - (Size / 3.3), ReferenceCoordinate.Y + Size + (GetCircleDiameter() / 2), GetCircleDiameter());
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X + (Size / 3.3), ReferenceCoordinate.Y + Size + (GetCircleDiameter() / 2), GetCircleDiameter());
        }

        return resultGeometry;
    }


    private double GetCircleDiameter()
    {
        return Size * 0.3;
    }

    private double GetLineHeight()
    {
        return _lineHeightRatio * Size;
    }

    internal override Coordinate GetReactionPoint()
    {
        // Adds up the drawn extents below ReferenceCoordinate (Size, the circle diameter and the
        // hatch height) plus a fixed 5 units that does not scale with Size. For Size 30 the
        // unrotated point is (X, Y+49).
        var yPoint = ReferenceCoordinate.Y + Size + GetCircleDiameter() + GetLineHeight() + 5;
        var xPoint = ReferenceCoordinate.X;
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
