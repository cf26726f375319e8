/*
 * Draws a fixed support that puts a spring between a square block and a base line, always with
 * rotation 0. The block is offset along +X and -Y from the reference coordinate by half its side.
 * A stem Size/8 in from the block's left edge carries the spring, which the spring helper draws
 * with two-fifths of Size. The base line is centered on that stem. All the offsets come from Size
 * through GetBottomLineHalfWidth, which is about 51.96 for Size 60.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringFixedIntermidiateSXXSupport : SupportShape
    {
        /// <summary>
        /// This scales the figure half width by 1.5. The result is used both as the block's side
        /// and as the full span of the base line.
        /// </summary>
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpringRatio = 2.0 / 5.0;

        #region constructor
        internal SpringFixedIntermidiateSXXSupport(Coordinate referenceCoordinate, double size) : base(referenceCoordinate, size, 0) 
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
                // With Size 60, half the block side is 25.98, so the block starts at X + 25.98, Y
                // - 25.98 and _lineBottom lands at Y + 25.98.
                double _left = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
                double _top = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;

                double _mid = _left + Size / 8;
                double _leftMid = _mid - GetBottomLineHalfWidth() / 2;
                double _rightMid = _mid + GetBottomLineHalfWidth() / 2;

                double _lineBottom = _top + GetBottomLineHalfWidth();
                // _lineTop lies Size * 2/5 further along +Y than _lineBottom (24 further for Size
                // 60). The straight segment after the spring ends there, and the base line is
                // drawn at that Y.
                double _lineTop = _lineBottom + Size * _SpringRatio;

                GeometryHelpers.AddRectangle(context, _left, _top, GetBottomLineHalfWidth(), GetBottomLineHalfWidth());
                GeometryHelpers.AddSpring(context, _mid, _lineBottom, Size * _SpringRatio);
                context.LineTo(new System.Windows.Point(_mid, _lineTop), true, true);
                GeometryHelpers.AddSupportLine(context, _leftMid, _rightMid, _lineTop, Size * _lineHeightRatio, _numberOfLines);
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
        #endregion

        #region Internal Function
        internal override Coordinate GetReactionPoint()
        {
            // The reaction point sits Size + 5 along +X at the reference's own Y, beside the
            // figure rather than past its base.
            var height = ReferenceCoordinate.Y;
            var width = ReferenceCoordinate.X + Size + 5;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
