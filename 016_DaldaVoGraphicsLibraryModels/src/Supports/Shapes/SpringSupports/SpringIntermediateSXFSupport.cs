/*
 * Draws an intermediate spring support, always with rotation 0. It has a block from the
 * rectangle-and-left-arrow helper, a separate open figure for a short stem, a spring helper called
 * with two-fifths of Size, and a base line at _top + Size. The block is shifted along +X by half
 * the base span plus one line height, and along -Y by Size/8. For Size 60 that puts it at X +
 * 35.98, Y - 7.5, with the stem at X + 43.48.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringIntermediateSXFSupport : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpringRatio = 2.0 / 5.0;

        #region constructor
        internal SpringIntermediateSXFSupport(Coordinate referenceCoordinate, double size) : base(referenceCoordinate, size, 0) 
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
                // The extra GetLineHeight shift moves the block further along +X by the same line
                // height that is passed to the block helper.
                double _left = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2 + GetLineHeight();
                double _top = ReferenceCoordinate.Y - Size / 8;

                double _mid = _left + Size / 8;
                double _leftMid = _mid - GetBottomLineHalfWidth() / 2;
                double _rightMid = _mid + GetBottomLineHalfWidth() / 2;

                double _figureBottomY = _top + Size;


                GeometryHelpers.AddRectangleLeftArrow(context, _left, _top, Size / 4, GetBottomLineHalfWidth(), GetLineHeight());
                // A new figure starts at _top + Size/4, the same Size/4 passed to the block
                // helper, so the stem is not joined to the block's path. Setting isClosed to false
                // leaves it open.
                context.BeginFigure(new System.Windows.Point(_mid, _top + Size/4), true, false);
                context.LineTo(new System.Windows.Point(_mid, _top + Size / 3), true, true);
                GeometryHelpers.AddSpring(context, _mid, _top + Size / 3, Size * _SpringRatio);
                // The stem ends at _figureBottomY, a full Size past _top (Y + 52.5 for Size 60),
                // and the base line is drawn there.
                context.LineTo(new System.Windows.Point(_mid, _figureBottomY), true, true);
                GeometryHelpers.AddSupportLine(context, _leftMid, _rightMid, _figureBottomY, GetLineHeight(), _numberOfLines);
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
        private double GetLineHeight()
        {
            return _lineHeightRatio * Size;
        }
        #endregion

        #region Internal Function
        internal override Coordinate GetReactionPoint()
        {
            var height = ReferenceCoordinate.Y;
            var width = ReferenceCoordinate.X + Size + 5;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
