/*
 * Draws an intermediate spring support as one WPF stream geometry. It puts a spiral at the
 * reference point, then a path that runs right and then down to a base shifted right by twice the
 * spiral width. Two circles sit under the base, with a support line below them.
 */
using DaldaVo.Graphics.Library.Helpers;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class FixedFreeSpringIntermediateXFSSupportShape : SupportShape
    {
        private const double _bottomLineWidthRatio = 1.5;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1 / 6.0;

        private const double _SpiralRatio = 1 / 3.0;

        internal FixedFreeSpringIntermediateXFSSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {

        }


        protected override Geometry DefiningGeometry => GenerateGeometry();

        private Geometry GenerateGeometry()
        {
            var streamGeometry = new StreamGeometry();

            using (var streamGeometryContext = streamGeometry.Open())
            {
                //spring geometry
                double xadjust = GetWidth() * 2;
                // The base spans GetBottomLineHalfWidth in full, centered at ReferenceCoordinate.X
                // + xadjust. For Size 60, xadjust is 40 and the half width is 60 / tan 60° × 1.5 ≈
                // 51.96, so x1 ≈ X + 14.02 and x2 ≈ X + 65.98.
                double x1 = ReferenceCoordinate.X - (GetBottomLineHalfWidth() / 2) + xadjust;
                double x2 = ReferenceCoordinate.X + (GetBottomLineHalfWidth() / 2) + xadjust;

                double diameterMar = GetBottomLineHalfWidth() / 6;
                double yBottomOfSpring = ReferenceCoordinate.Y + Size;

                GeometryHelpers.AddSpiralToRight(streamGeometryContext, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetWidth());

                // LineTo continues from wherever AddSpiralToRight left the current point: first
                // across to the base's center column, then down to yBottomOfSpring.
                streamGeometryContext.LineTo(new Point(ReferenceCoordinate.X + xadjust, ReferenceCoordinate.Y), true, true);

                streamGeometryContext.LineTo(new Point(ReferenceCoordinate.X + xadjust, yBottomOfSpring), true, true);

                // Each circle is inset by diameterMar, a sixth of the base width, and placed half
                // a diameter below the base line; for Size 60 the diameter is 20.
                GeometryHelpers.AddCircleRound(streamGeometryContext, x1 + diameterMar, yBottomOfSpring + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(streamGeometryContext, x2 - diameterMar, yBottomOfSpring + GetDiameter() / 2, GetDiameter());

                //line geometry
                GeometryHelpers.AddHorizontalLine(streamGeometryContext, x1, x2, yBottomOfSpring);
                // The support line starts one diameter below the base, under the circles, with
                // strokes Size / 6 high.
                GeometryHelpers.AddSupportLine(streamGeometryContext, x1, x2, yBottomOfSpring + GetDiameter(), GetLineHeight(), _numberOfLines);
            }

            return streamGeometry;

        }


        private double GetWidth()
        {
            return Size * _SpiralRatio;
        }

        private double GetFigureHalfWidth()
        {
            return Size / System.Math.Tan(60 * System.Math.PI / 180);

        }

        private double GetBottomLineHalfWidth()
        {
            return GetFigureHalfWidth() * _bottomLineWidthRatio;
        }

        private double GetSpiralBottom()
        {
            return Size * _SpiralRatio * 1.25;
        }

        private double GetDiameter()
        {
            return _lineHeightRatio * Size * 2;
        }

        private double GetLineHeight()
        {
            return _lineHeightRatio * Size;
        }

        internal override Coordinate GetReactionPoint()
        {
            var yCoordinate = ReferenceCoordinate.Y;
            // For Size 60 this is X + 60 + 20 + 5 = X + 85 on the reference row. With the rotation
            // 0 that SupportsFactoryXFS passes, the rotation leaves it unchanged.
            var xCoordinate = ReferenceCoordinate.X + Size + GetDiameter() + PXMarginToReaction;

            return RotateAboutReferenceCoordinate(new Coordinate(xCoordinate, yCoordinate));
        }

    }
}
