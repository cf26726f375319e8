/*
 * Draws an intermediate roller support whose spring is preceded by a spiral. The spiral sits at
 * the reference coordinate, and LineTo steps continue its figure two GetWidth lengths along +X,
 * then 1.25 GetWidth lengths along +Y to the spring helper. A straight stem reaches Y + Size. A
 * horizontal line with two circles past it and a base line one diameter further are centered on
 * the stem. For Size 60 the stem is at X + 40 and the spring starts at Y + 25.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringRollerSpringIntermediateSFSSupportShape : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpiralRatio = 1.0 / 3.0;

        #region constructor
        internal SpringRollerSpringIntermediateSFSSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation) 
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
                // This is the stem offset of two GetWidth lengths. _left and _right center the
                // roller line on the stem, at X + 40 ± 25.98 for Size 60.
                var _spiralX = GetWidth() * 2;
                double _left = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2 + _spiralX;
                double _right = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2 + _spiralX;

                double _lineSpacing = GetBottomLineHalfWidth() / _numberOfLines;
                double _lineTop = ReferenceCoordinate.Y + Size;


                GeometryHelpers.AddSpiralToRight(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetWidth());
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X + _spiralX, ReferenceCoordinate.Y), true, true);
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X + _spiralX, ReferenceCoordinate.Y + GetSpiralBottom()), true, true);
                GeometryHelpers.AddSpring(context, ReferenceCoordinate.X  + _spiralX, ReferenceCoordinate.Y + GetSpiralBottom(), GetWidth());
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X + _spiralX, _lineTop), true, true);
                // The circles, of diameter Size/3, are inset one sixth of the span from each end
                // and centered half a diameter past _lineTop.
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
        /// <summary>
        /// This is evaluated left to right on doubles, so 5 / 4 stays 1.25: Size 60 gives 25.
        /// </summary>
        private double GetSpiralBottom()
        {
            return Size * _SpiralRatio * 5 / 4;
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
            var height = ReferenceCoordinate.Y;
            // The reaction point is pushed along +X by Size, the circle diameter and 5, at the
            // reference's Y: X + 85 for Size 60.
            var width = ReferenceCoordinate.X + Size + GetDiameter() + 5;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
