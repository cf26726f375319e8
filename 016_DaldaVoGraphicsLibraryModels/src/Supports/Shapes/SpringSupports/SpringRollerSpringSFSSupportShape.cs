/*
 * Draws an end roller support with a spiral and a spring, oriented either by a PositionType or by
 * an explicit rotation. The spiral helper is called at the reference coordinate. The spring helper
 * starts 1.25 GetWidth lengths further along +Y and is given one GetWidth length. A straight line
 * then reaches Y + Size, where a horizontal line, two circles beyond it and a base line one
 * diameter further are centered on the reference X. The reaction point lies past all of these
 * along +Y.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringRollerSpringSFSSupportShape : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpiralRatio = 1.0 / 3.0;
        /// <summary>
        /// Start maps to 0 and End to 180. Any other value throws while the base constructor's
        /// arguments are evaluated.
        /// </summary>
        private static double GetRotation(PositionType positionType)
        {
            switch (positionType)
            {

                case PositionType.Start:
                    {
                        return 0;
                    }

                case PositionType.End:
                    {
                        return 180;
                    }

                default:
                    {
                        var message = $"Unknown positionType - {positionType}";
                        throw new Exception(message);
                    }
            }
        }

        #region constructor
        internal SpringRollerSpringSFSSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        { }
        internal SpringRollerSpringSFSSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation) 
        { }
        #endregion

        #region override
        protected override Geometry DefiningGeometry
        {
            get
            {
                return GenerateGeometry();
            }
        }
        #endregion
        #region private function
        private Geometry GenerateGeometry()
        {
            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                double _left = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
                double _right = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;

                double _lineSpacing = GetBottomLineHalfWidth() / _numberOfLines;
                double _lineTop = ReferenceCoordinate.Y + Size;

                GeometryHelpers.AddSpiral(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetWidth());
                // The spring helper is placed at Y + GetSpiralBottom(), which is Y + 25 for Size
                // 60, and given one GetWidth length, 20.
                GeometryHelpers.AddSpring(context, ReferenceCoordinate.X, ReferenceCoordinate.Y + GetSpiralBottom(), GetWidth());
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X, _lineTop), true, true);
                // The circles are inset one sixth of the span from each end (8.66 for Size 60) and
                // centered half a diameter past _lineTop.
                GeometryHelpers.AddCircleRound(context, _left + _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(context, _right - _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddHorizontalLine(context, _left, _right, _lineTop);
                GeometryHelpers.AddSupportLine(context, _left, _right, _lineTop + GetDiameter(), GetLineHeight(), _numberOfLines);
            }
            return geometry;
        }


        private double GetWidth()
        {
            return Size * _SpiralRatio;
        }

        private double GetFigureHalfWidth()
        {
            return Size / Math.Tan(Math.PI / 3);
        }

        private double GetBottomLineHalfWidth()
        {
            return GetFigureHalfWidth() * _bottomLineWidthRatio;
        }
        private double GetSpiralBottom()
        {
            // Left-to-right double arithmetic keeps 5/4 as 1.25, so Size 60 gives 25.
            return Size * _SpiralRatio * 5/4;
        }
        private double GetDiameter()
        {
            return _lineHeightRatio * Size * 2;
        }
        private double GetLineHeight()
        {
            return _lineHeightRatio * Size;
        }
        #endregion

        #region Internal Function

        internal override Coordinate GetReactionPoint()
        {
            // This adds Size, the diameter, the line height and 5 along +Y: Y + 95 for Size 60.
            var height = ReferenceCoordinate.Y + Size + GetDiameter() + GetLineHeight() + 5;
            var width = ReferenceCoordinate.X ;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
