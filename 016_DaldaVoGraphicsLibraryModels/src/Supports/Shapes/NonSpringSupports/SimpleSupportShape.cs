/*
 * Draws a support symbol of a triangle at the reference point with a hatched base line along Y +
 * Size, all scaled from Size. It also reports where a reaction label goes below the hatching,
 * rotated about the reference point. The position types Start, Intermediate and End map to 0, -90
 * and 180 degrees; any other value throws.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Enums = DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports
{
    internal class SimpleSupportShape : SupportShape
    {
        const double _bottomLineWidthRatio = 1.5;
        const int _numberOfLines = 11;
        const double _lineHeightRatio = 1 / 6.0;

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

        internal SimpleSupportShape(Coordinate referenceCoordinate, double size, Enums.PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        {
        }

        internal SimpleSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }

        protected override Geometry DefiningGeometry { get => GetGeometry(); }

        private Geometry GetGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                // The base line's half width is 1.5 times Size/√3, about 0.866 × Size, which is
                // 25.98 for Size 30.
                var figureHalfWidth = GetBottomLineHalfWidth();
                GeometryHelpers.AddTriangleEqualLeg(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size);
                GeometryHelpers.AddHorizontalLine(context, ReferenceCoordinate.X - figureHalfWidth, ReferenceCoordinate.X + figureHalfWidth, ReferenceCoordinate.Y + Size);

                var leftX = ReferenceCoordinate.X - figureHalfWidth;
                var rightX = ReferenceCoordinate.X + figureHalfWidth;
                var currentY = ReferenceCoordinate.Y + Size;
                // The hatching hangs from the same Y as the base line, with 11 strokes of height
                // Size/6. Unlike the fixed and rotational supports, it does not switch on
                // rotation.
                GeometryHelpers.AddSupportLine(context, leftX, rightX, currentY, GetsupportLineHeight(), _numberOfLines);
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
        private double GetsupportLineHeight()
        {
            return Size * _lineHeightRatio;
        }
        internal override Coordinate GetReactionPoint()
        {
            var diameter = Size; 

            // This is the level of the triangle's base. Adding the hatching height Size/6 and a 5
            // pixel gap, Size 30 gives Y + 40 before rotation.
            var diameterPlusCircleDiameter = ReferenceCoordinate.Y + diameter;

            var y = diameterPlusCircleDiameter + GetsupportLineHeight() + 5;
            var x = ReferenceCoordinate.X;

            return RotateAboutReferenceCoordinate(new Coordinate(x, y));
        }
    }
}
