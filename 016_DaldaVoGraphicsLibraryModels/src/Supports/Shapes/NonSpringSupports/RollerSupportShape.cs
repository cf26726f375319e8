/*
 * Draws a support symbol of a triangle at the reference point, two small circles below its base at
 * Y + Size, and a hatched line under the circles, all scaled from Size. It also reports the point
 * below the hatching where a reaction label belongs, rotated about the reference point. Position
 * types map to 0, -90 or 180 degrees.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Enums = DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports
{
    internal class RollerSupportShape : SupportShape
    {
        const double _bottomLineWidthRatio = 1.5;
        const int _numberOfLines = 11;
        const double _lineHeightRatio = 1 / 6.0;

        /// <summary>
        /// Unlike the fixed and rotational supports, this one accepts Intermediate and maps it to
        /// -90. Any other value throws.
        /// </summary>
        static double GetRotation(Enums.PositionType positionType)
        {
            switch (positionType)
            {
                case Enums.PositionType.Start:
                    return 0;
                case Enums.PositionType.Intermediate:
                    return -90;
                case Enums.PositionType.End:
                    return 180;
                default:
                    throw new Exception($"Unknown positionType - {positionType}");
            }
        }

        internal RollerSupportShape(Coordinate referenceCoordinate, double size, Enums.PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        {
        }

        internal RollerSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }

        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                // The half width is Size/√3 × 1.5, about 25.98 for Size 30. It is the bottom
                // line's half width, not the triangle's.
                var figureHalfWidth = GetBottomLineHalfWidth();
                GeometryHelpers.AddTriangleEqualLeg(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size);

                var leftX = ReferenceCoordinate.X - figureHalfWidth;
                var rightX = ReferenceCoordinate.X + figureHalfWidth;
                var currentY = ReferenceCoordinate.Y + Size;
                
                // Circles of diameter 0.3 × Size sit a third of the half width on either side of
                // X. Their centres are half a diameter below Y + Size, so the line below them is
                // at Y + 1.3 × Size. Size 30 gives centres at X ± 8.66 and Y + 34.5.
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X - figureHalfWidth / 3, currentY + GetCircleDiameter() / 2, GetCircleDiameter());
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X + figureHalfWidth / 3, currentY + GetCircleDiameter() / 2, GetCircleDiameter());
                GeometryHelpers.AddHorizontalLine(context, leftX, rightX, currentY + GetCircleDiameter());
                // Always uses AddSupportLine with 11 lines; there is no switch on rotation.
                GeometryHelpers.AddSupportLine(context, leftX, rightX, currentY + GetCircleDiameter(), GetsupportLineHeight(), _numberOfLines);
            }

            return geometry;
        }

        private double GetFigureHalfWidth()
        {
            return Size / Math.Tan(Math.PI / 3);
        }

        private double GetBottomLineHalfWidth()
        {
            return GetFigureHalfWidth() * _bottomLineWidthRatio;
        }

        private double GetCircleDiameter()
        {
            return Size * 0.3;
        }

        private double GetsupportLineHeight()
        {
            return Size * _lineHeightRatio;
        }
        internal override Coordinate GetReactionPoint()
        {
            var diameter = Size; 

            // For Size 30 this is Y + 30 + 9. Adding the hatching height of 5 and a 5 pixel gap
            // gives Y + 49 before rotation.
            var diameterPlusCircleDiameter = ReferenceCoordinate.Y + diameter + GetCircleDiameter();

            var y = diameterPlusCircleDiameter + GetsupportLineHeight() + 5;
            var x = ReferenceCoordinate.X;

            return RotateAboutReferenceCoordinate(new Coordinate(x, y));
        }
    }
}
