/*
 * Draws an intermediate roller support with a spring, always with rotation 0. A square block sits
 * along +X and -Y from the reference coordinate, and the spring helper is called from the block's
 * edge with two-fifths of Size. Below it comes a horizontal line with two circles of diameter
 * Size/3, then a base line one diameter further along +Y. Every offset comes from Size through
 * GetBottomLineHalfWidth and GetDiameter.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringRollerFixedIntermediateSFXSupport : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpringRatio = 2.0 / 5.0;

        #region constructor
        internal SpringRollerFixedIntermediateSFXSupport(Coordinate referenceCoordinate, double size) : base(referenceCoordinate, size, 0) 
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
                double _left = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
                double _top = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;

                double _mid = _left + Size / 8;
                double _leftMid = _mid - GetBottomLineHalfWidth() / 2;
                double _rightMid = _mid + GetBottomLineHalfWidth() / 2;

                // This is one sixth of the span, and each circle is inset by this much from its
                // end of the horizontal line: for Size 60, 51.96 / 6 ≈ 8.66.
                double _lineSpacing = GetBottomLineHalfWidth() / _numberOfLines;
                double _lineBottom = _top + GetBottomLineHalfWidth();
                double _lineTop = _lineBottom + Size * _SpringRatio;

                GeometryHelpers.AddRectangle(context, _left, _top, GetBottomLineHalfWidth(), GetBottomLineHalfWidth());
                GeometryHelpers.AddSpring(context, _mid, _lineBottom, Size * _SpringRatio);
                context.LineTo(new System.Windows.Point(_mid, _lineTop), true, true);
                // The circles are centered half a diameter past _lineTop, so they cover _lineTop
                // to _lineTop + diameter, and the base line is then drawn at that far edge.
                GeometryHelpers.AddCircleRound(context, _leftMid + _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(context, _rightMid - _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());

                GeometryHelpers.AddHorizontalLine(context, _leftMid, _rightMid, _lineTop);

				GeometryHelpers.AddSupportLine(context, _leftMid, _rightMid, _lineTop + GetDiameter(), Size * _lineHeightRatio, _numberOfLines);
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
        /// <summary>
        /// This is twice the line height, so Size/3, which is 20 for Size 60.
        /// </summary>
        private double GetDiameter()
        {
            return _lineHeightRatio * Size * 2;
        }

        #endregion

        #region Internal Function
        /// <summary>
        /// The reaction point is Size + 5 along +X at the reference's Y. It does not move with the
        /// circles.
        /// </summary>
        internal override Coordinate GetReactionPoint()
        {
            var height = ReferenceCoordinate.Y;
            var width = ReferenceCoordinate.X + Size + 5;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
