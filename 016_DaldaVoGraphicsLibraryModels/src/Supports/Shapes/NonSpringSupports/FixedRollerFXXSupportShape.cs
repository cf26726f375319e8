namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;
using System;
using System.Windows;
using System.Windows.Media;
using Helpers;

/// <summary>
/// This is same as "Pin-point intermediate support", The only difference is that pin point has three translation DoF while this one is limited to X only. (meaning that Y and hence rotation is np wayrestrained)
/// </summary>
internal class FixedRollerFXXSupportShape : SupportShape
{
    private const double _bottomLineWidthRatio = 1.5;
    /// <summary>
    /// The wide base takes 11 hatch strokes.
    /// </summary>
    private const int _numberOfLines = 11;
    private const double _lineHeightRatio = (double)1 / 6;

    /// <summary>
    /// Only an explicit rotation is accepted; there is no PositionType mapping.
    /// </summary>
    internal FixedRollerFXXSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
    {
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var resultGeometry = new StreamGeometry();
        using (var gc = resultGeometry.Open())
        {
            // The base half width is about 0.866 × Size, 51.96 for Size 60.
            var xValue = GetBottomLineHalfWidth();
            // ADD SQUARE
            GeometryHelpers.AddSquare(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size);

            // THIS IS THE WIDTH OF ENTIRE REACTION POINT
            var xLeftExtreme = ReferenceCoordinate.X - xValue;
            var xRightExtreme = ReferenceCoordinate.X + xValue;
            var yValue = ReferenceCoordinate.Y + Size;

            // ADD TWO CIRCLES ON BOTH EXTREMES
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X - (xValue / 3), yValue + (GetCircleDiameter() / 2), GetCircleDiameter());
            GeometryHelpers.AddCircleRound(gc, ReferenceCoordinate.X + (xValue / 3), yValue + (GetCircleDiameter() / 2), GetCircleDiameter());

            // ADD LINE BETWEEN THE CIRCLES
            var centerLine = yValue + GetCircleDiameter();
            GeometryHelpers.AddHorizontalLine(gc, xLeftExtreme, xRightExtreme, centerLine);
           
            
            // The hatching hangs from the base line under the rollers.
            GeometryHelpers.AddSupportLine(gc, xLeftExtreme, xRightExtreme, centerLine, GetLineHeight(), _numberOfLines);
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
        // The label clears the rollers and the hatching with a 5 unit gap.
        var yPoint = ReferenceCoordinate.Y + Size + GetCircleDiameter() + GetLineHeight() + 5;
        var xPoint = ReferenceCoordinate.X;
        return RotateAboutReferenceCoordinate(new Coordinate(xPoint, yPoint));
    }
}
