/*
 * Draws a support symbol of a horizontal line at the reference point, two circles hanging under
 * it, and a hatched line below the circles, with widths derived from Size. It also returns the
 * point below the hatching where a reaction label goes. Start and End map to 0 and 180 degrees.
 * The hatching variant depends on whether the rotation is exactly -90 or 270.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Enums = DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports
{
    internal class RotationalSupportShape : SupportShape
    {
        const double _bottomLineWidthRatio = 1.5;
        const int _numberOfLines = 10;
        const double _lineHeightRatio = 1 / 6.0;

        /// <summary>
        /// Any position type other than Start or End throws.
        /// </summary>
        static double GetRotation(Enums.PositionType positionType)
        {
            switch (positionType)
            {
                case Enums.PositionType.Start:
                    return 0;
                case Enums.PositionType.End:
                    return 180;
                default:
                    throw new Exception($"Unknown positionType - {positionType}");
            }
        }

        internal RotationalSupportShape(Coordinate referenceCoordinate, double size, Enums.PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        {
        }

        internal RotationalSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }

        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {

                // Circles of diameter Size/3 are centred Size/6 below the top line, so each
                // reaches from that line down to the hatched line at Y + Size/3. For Size 30 they
                // sit at X ± 12.99 and Y + 5, with diameter 10.
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2, ReferenceCoordinate.Y + GetLineHeight(), GetDiameter());
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2, ReferenceCoordinate.Y + GetLineHeight(), GetDiameter());

                var leftX = ReferenceCoordinate.X - GetBottomLineHalfWidth();
                var rightX = ReferenceCoordinate.X + GetBottomLineHalfWidth();
                var currentY = ReferenceCoordinate.Y + GetDiameter();
                GeometryHelpers.AddHorizontalLine(context, leftX, rightX, ReferenceCoordinate.Y);

                // Only a rotation of exactly -90 or 270 selects AddSupportLine; any other rotation
                // uses the negative variant.
                var isVerticalSupport = Rotation == -90 || Rotation == (90+180);
                if (isVerticalSupport)
                    GeometryHelpers.AddSupportLine(context, leftX, rightX, currentY, GetLineHeight(), _numberOfLines);
                else
                    GeometryHelpers.AddSupportLineNegative(context, leftX, rightX, currentY, GetLineHeight(), _numberOfLines);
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
            // Adds the circle diameter, the hatching height and a 5 pixel gap. Size 30 gives Y +
            // 20 before rotation.
            var y = ReferenceCoordinate.Y + GetDiameter() + GetLineHeight() + 5;
            var x = ReferenceCoordinate.X;

            return RotateAboutReferenceCoordinate(new Coordinate(x, y));
        }
    }
}
