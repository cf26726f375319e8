/*
 * Draws a support symbol made only of a hatched line centred on the reference point, with its
 * width derived from Size. It also reports the point below the hatching where a reaction label
 * belongs. Position types map to rotations of 0 or 180 degrees, and the rotation is held by the
 * base class.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Enums = DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports
{
    internal class FixedSupportShape : SupportShape
    {
        const double _bottomLineWidthRatio = 1.5;
        const int _numberOfLines = 10;
        const double _lineHeightRatio = 1 / 6.0;

        /// <summary>
        /// Only Start and End map to a rotation; any other position type throws.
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

        internal FixedSupportShape(Coordinate referenceCoordinate, double size, Enums.PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        {
        }

        internal FixedSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }

        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                var leftX = ReferenceCoordinate.X - GetBottomLineHalfWidth();
                var rightX = ReferenceCoordinate.X + GetBottomLineHalfWidth();
                var currentY = ReferenceCoordinate.Y;

                // The comparison is exact. Only a rotation of exactly -90 or 270 selects
                // AddSupportLine; every other value, including 90, uses the negative variant.
                var isVerticalSupport = Rotation == -90 || Rotation == (90 + 180);
                if (isVerticalSupport)
                    GeometryHelpers.AddSupportLine(context, leftX, rightX, currentY, GetsupportLineHeight(), _numberOfLines);
                else
                    GeometryHelpers.AddSupportLineNegative(context, leftX, rightX, currentY, GetsupportLineHeight(), _numberOfLines);
            }

            return geometry;
        }

        private double GetFigureHalfWidth()
        {
            // Size / tan 60° equals Size / √3. With the 1.5 ratio, the line's half width is about
            // 0.866 × Size, which is 25.98 for Size 30.
            return Size / Math.Tan(Math.PI / 3); 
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
            // Steps past the hatching (Size / 6) and adds a 5 pixel gap, computed unrotated and
            // then rotated about the reference point. Size 30 gives Y + 10 before rotation.
            var y = ReferenceCoordinate.Y + GetsupportLineHeight() + 5;
            var x = ReferenceCoordinate.X;

            return RotateAboutReferenceCoordinate(new Coordinate(x, y));
        }
    }
}
