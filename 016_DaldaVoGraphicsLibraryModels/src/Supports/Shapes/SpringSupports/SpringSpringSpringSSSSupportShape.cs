/*
 * Builds a two-armed spring support symbol. A spiral sits at ReferenceCoordinate; a downward leg
 * with a spring ends in a hatched base with circles, and a sideways arm with a second spring ends
 * in an upright hatched base with circles. GenerateGeometry tests Rotation once and hands the open
 * StreamGeometryContext to GenerateNormalGeometry, which runs the side arm toward +X, or to
 * GenerateReverseGeometry, which mirrors only that arm toward −X. GetReactionPoint repeats the
 * same Rotation test, so its point lies beyond whichever side base was drawn, at the reference Y.
 */
namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

using System;
using System.Windows;
using System.Windows.Media;
using Enums;
using Helpers;

/// <summary>
/// SSS- Spring Spring Spring 
/// </summary>
internal class SpringSpringSpringSSSSupportShape : SupportShape
{
    private const double _bottomLineWidthRatio = 1.5;
    private const int _numberOfLines = 6;
    private const double _lineHeightRatio = (double)1 / 6;
    /// <summary>
    /// The spring helpers get 0.4·Size and the spiral 0.25·Size; with Size 60 those are 24 and 15.
    /// </summary>
    private const double _SpringRatio = 0.40;
    private const double _SpiralRatio = 0.25;

    /// <summary>
    /// Only Start (0) and End (180) are mapped. Intermediate and any other value throw, so the
    /// PositionType constructor cannot build this shape for an intermediate position.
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

    internal SpringSpringSpringSSSSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
    {
    }

    internal SpringSpringSpringSSSSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();

        using (var gc = resultGeometry.Open())
        {
            // This compares a double for exact equality. Only a rotation of exactly 180, as End
            // produces, selects the mirrored side arm; any other angle, such as -180 or 179.9,
            // draws the normal layout.
            if (Rotation == 180)
            {
                GenerateReverseGeometry(gc);
            }
            else
            {
                GenerateNormalGeometry(gc);
            }
        }

        return resultGeometry;
    }

    private void GenerateNormalGeometry(StreamGeometryContext gc)
    {
        // AT TOP, DRAW SPIRAL
        // INSIDE THE SPIRAL THERE IS DIAGONAL LINE
        GeometryHelpers.AddSpiral(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetSpiralWidth());

        // THIS IS THE WIDTH OF ENTIRE REACTION POINT
        var xLeftExtreme = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
        // Together with the line above, the base spans GetBottomLineHalfWidth() in total, not
        // twice that: Size/tan60° × 1.5 ≈ 0.866·Size. With Size 60 it runs from X−25.98 to
        // X+25.98.
        var xRightExtreme = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;

        // THIS IS THE WIDTH OF THE CIRCLE
        var subDiameter = GetBottomLineHalfWidth() / 6;
        // subDiameter (≈8.66 for Size 60) insets the two circles from the ends of the base. yValue
        // is where the vertical leg ends and where its base bar lies.
        var yValue = ReferenceCoordinate.Y + Size;

        // The vertical spring starts Size/3 below the reference point and is sized 0.4·Size.
        GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, GetSpringSize());

        // LineTo appends to the current figure, so this call has to come right after AddSpring. It
        // extends whatever figure that helper left open down to the base at Y + Size.
        gc.LineTo(new Point(ReferenceCoordinate.X, yValue), true, true);

        // ADD TWO CIRCLES ON BOTH EXTREMES
        GeometryHelpers.AddCircleRound(gc, xLeftExtreme + subDiameter, yValue + GetDiameter() / 2, GetDiameter());
        // The circle centres sit half a diameter below the bar, so the circles hang between the
        // bar at yValue and the hatching drawn one diameter lower. The diameter is 2·Size/6, which
        // is 20 for Size 60.
        GeometryHelpers.AddCircleRound(gc, xRightExtreme - subDiameter, yValue + GetDiameter() / 2, GetDiameter());

        // ADD LINE BETWEEN THE CIRCLES
        var centerLine = yValue;
        GeometryHelpers.AddHorizontalLine(gc, xLeftExtreme, xRightExtreme, centerLine);

        GeometryHelpers.AddSupportLine(gc, xLeftExtreme, xRightExtreme, (yValue + GetDiameter()), GetLineHeight(), _numberOfLines);






        // HORIZONTAL PART
        var leftExtreem = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;
        // Despite their names, leftExtreem and rightExtreem are Y values. The side base is the
        // vertical leg's base turned on end, spanning Y ± 0.433·Size, and leftCenter is its X
        // position, one Size to the right.
        var rightExtreem = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;
        var leftCenter = ReferenceCoordinate.X + Size;


        // A new filled, unclosed figure puts the pen back at the reference point, because the
        // previous drawing ended at the bottom hatching. The arm then runs Size/3 to the right
        // before its spring starts.
        gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
        gc.LineTo(new Point(ReferenceCoordinate.X + Size / 3, ReferenceCoordinate.Y), true, true);

        GeometryHelpers.AddSpringToRight(gc, ReferenceCoordinate.X + Size / 3, ReferenceCoordinate.Y, GetSpringSize());

        gc.LineTo(new Point(leftCenter, ReferenceCoordinate.Y), true, true);


        // ADD TWO CIRCLES ON BOTH EXTREMES
        GeometryHelpers.AddCircleRound(gc, leftCenter + GetDiameter() / 2, leftExtreem + subDiameter, GetDiameter());
        // This mirrors the vertical leg's base: the circles are centred half a diameter to the
        // right of the bar at leftCenter, and the hatching starts at leftCenter + diameter with
        // positive height.
        GeometryHelpers.AddCircleRound(gc, leftCenter + GetDiameter() / 2, rightExtreem - subDiameter, GetDiameter());

        // ADD LINE BETWEEN THE CIRCLES
        GeometryHelpers.AddVerticalLine(gc, leftCenter, leftExtreem, rightExtreem);
        GeometryHelpers.AddSupportLineVertical(gc, (leftCenter + GetDiameter()), leftExtreem, rightExtreem, GetLineHeight(), _numberOfLines);
    }

    /// <summary>
    /// Draws the same spiral, vertical leg and base as GenerateNormalGeometry; only the side arm
    /// differs, running to X − Size.
    /// </summary>
    private void GenerateReverseGeometry(StreamGeometryContext gc)
    {
        // AT TOP, DRAW SPIRAL
        // INSIDE THE SPIRAL THERE IS DIAGONAL LINE
        GeometryHelpers.AddSpiral(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetSpiralWidth());

        // THIS IS THE WIDTH OF ENTIRE REACTION POINT
        var xLeftExtreme = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
        var xRightExtreme = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;

        // THIS IS THE WIDTH OF THE CIRCLE
        var subDiameter = GetBottomLineHalfWidth() / 6;
        var yValue = ReferenceCoordinate.Y + Size;

        GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, GetSpringSize());

        gc.LineTo(new Point(ReferenceCoordinate.X, yValue), true, true);

        // ADD TWO CIRCLES ON BOTH EXTREMES
        GeometryHelpers.AddCircleRound(gc, xLeftExtreme + subDiameter, yValue + GetDiameter() / 2, GetDiameter());
        GeometryHelpers.AddCircleRound(gc, xRightExtreme - subDiameter, yValue + GetDiameter() / 2, GetDiameter());

        // ADD LINE BETWEEN THE CIRCLES
        var centerLine = yValue;
        GeometryHelpers.AddHorizontalLine(gc, xLeftExtreme, xRightExtreme, centerLine);

        GeometryHelpers.AddSupportLine(gc, xLeftExtreme, xRightExtreme, (yValue + GetDiameter()), GetLineHeight(), _numberOfLines);






        // HORIZONTAL PART
        var leftExtreem = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;
        var rightExtreem = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;
        var leftCenter = ReferenceCoordinate.X - Size;


        gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
        gc.LineTo(new Point(ReferenceCoordinate.X - Size / 3, ReferenceCoordinate.Y), true, true);

        GeometryHelpers.AddSpringToLeft(gc, ReferenceCoordinate.X - Size / 3, ReferenceCoordinate.Y, GetSpringSize());

        gc.LineTo(new Point(leftCenter, ReferenceCoordinate.Y), true, true);


        // ADD TWO CIRCLES ON BOTH EXTREMES
        GeometryHelpers.AddCircleRound(gc, leftCenter - GetDiameter() / 2, leftExtreem + subDiameter, GetDiameter());
        GeometryHelpers.AddCircleRound(gc, leftCenter - GetDiameter() / 2, rightExtreem - subDiameter, GetDiameter());

        // ADD LINE BETWEEN THE CIRCLES
        GeometryHelpers.AddVerticalLine(gc, leftCenter, leftExtreem, rightExtreem);
        // The hatching starts at leftCenter − diameter and its height is negated, so it points
        // away from the arm toward −X. This matches the circles centred at leftCenter −
        // diameter/2.
        GeometryHelpers.AddSupportLineVertical(gc, (leftCenter - GetDiameter()), leftExtreem, rightExtreem, -GetLineHeight(), _numberOfLines);
    }

    private double GetSpiralWidth()
    {
        return Size * _SpiralRatio;
    }
    /// <summary>
    /// Size / tan 60° equals Size/√3. GetBottomLineHalfWidth scales it by 1.5 to about 0.866·Size,
    /// and callers then halve that for each side.
    /// </summary>
    private double GetFigureHalfWidth()
    {
        return Size / Math.Tan((Math.PI / 180) * 60.0);
    }
    private double GetBottomLineHalfWidth()
    {
        return GetFigureHalfWidth() * _bottomLineWidthRatio;
    }
    /// <summary>
    /// The circle diameter is twice the hatch height, 2·Size/6.
    /// </summary>
    private double GetDiameter()
    {
        return (_lineHeightRatio * Size) * 2;
    }

    private double GetLineHeight()
    {
        return _lineHeightRatio * Size;
    }
    private double GetSpringSize()
    {
        return Size * _SpringRatio;
    }

    internal override Coordinate GetReactionPoint()
    {
        var yPoint = ReferenceCoordinate.Y;
        double xPoint;
        // Uses the same exact Rotation == 180 test as GenerateGeometry, so the point lies on the
        // side where the arm was drawn.
        if (Rotation == 180)
        {
            xPoint = ReferenceCoordinate.X - Size - GetDiameter() - GetLineHeight() - 5;
        }
        else
        {
            // The offset is Size + diameter + hatch height + a fixed 5. With Size 60 that is
            // 60+20+10+5 = 95 beyond ReferenceCoordinate.X, at the reference Y, before the
            // base-class rotation.
            xPoint = ReferenceCoordinate.X + Size + GetDiameter() + GetLineHeight() + 5;
        }
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
