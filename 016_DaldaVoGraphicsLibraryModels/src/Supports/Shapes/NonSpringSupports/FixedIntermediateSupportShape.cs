namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;
using System;
using System.Windows;
using System.Windows.Media;
using Helpers;

/// <summary>
/// This is a support which is connecting any number of members above it and proving reaction for it. It unlike a roller support, can provide all the three reactions.
/// </summary>
internal class FixedIntermediateSupportShape : SupportShape
{
    private const double _bottomLineWidthRatio = 1.5;
    /// <summary>
    /// The wider base takes 11 hatch strokes, against 6 on the narrower symbols.
    /// </summary>
    private const int _numberOfLines = 11;
    private const double _lineHeightRatio = (double)1 / 6;

    /// <summary>
    /// There is no PositionType overload, so callers always pass an explicit rotation.
    /// </summary>
    internal FixedIntermediateSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();
        using (var gc = resultGeometry.Open())
        {
            // ADD TRIANGLE - EQULATERAL TRIANGLE WITH 60 DEGREE ANGLE
            GeometryHelpers.AddSquareEqualLeg(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size);

            // ADD HORIZONTAL BAR BELOW THE TRIANGLE
            GeometryHelpers.AddHorizontalLine(gc, ReferenceCoordinate.X - GetBottomLineHalfWidth(), ReferenceCoordinate.X + GetBottomLineHalfWidth(), ReferenceCoordinate.Y + Size);


            // ADD SUPPORT LINES
            var xLeftExtreme = ReferenceCoordinate.X - GetBottomLineHalfWidth();
            var xRightExtreme = ReferenceCoordinate.X + GetBottomLineHalfWidth();
            var yValue = ReferenceCoordinate.Y + Size;
            // The hatching hangs from the same Y as the bar.
            GeometryHelpers.AddSupportLine(gc, xLeftExtreme, xRightExtreme, yValue, GetsupportLineHeight(), _numberOfLines);
        }

        return resultGeometry;
    }


    private double GetFigureHalfWidth()
    {
        // Size divided by tan 60° is about 0.577 × Size.
        return Size / Math.Tan((Math.PI / 180) * 60.0);
    }

    private double GetBottomLineHalfWidth()
    {
        return GetFigureHalfWidth() * _bottomLineWidthRatio;
    }

    private double GetsupportLineHeight()
    {
        return Size * _lineHeightRatio;
    }

    internal override Coordinate GetReactionPoint()
    {
        var xValue = Size;
        // The label goes below the hatch with a 5 unit gap, then is rotated with the shape.
        var yPoint = ReferenceCoordinate.Y + xValue + GetsupportLineHeight() + 5;
        var xPoint = ReferenceCoordinate.X;
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
