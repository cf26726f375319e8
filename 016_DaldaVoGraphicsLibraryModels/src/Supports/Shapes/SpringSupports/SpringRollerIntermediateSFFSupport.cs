/*
 * Draws an intermediate roller support with a spring, always with rotation 0. A block from the
 * rectangle-and-left-arrow helper sits along +X by half the base span plus one line height, and
 * along -Y by Size/8. A separate stem runs from the block to a spring helper called with
 * two-fifths of Size, then straight on to _top + Size. A horizontal line with two circles past it,
 * and a base line one diameter further, finish the figure.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringRollerIntermediateSFFSupport : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpringRatio = 2.0 / 5.0;

        #region constructor
        internal SpringRollerIntermediateSFFSupport(Coordinate referenceCoordinate, double size) : base(referenceCoordinate, size, 0) 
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
                // For Size 60, _left = X + 25.98 + 10 = X + 35.98 and _top = Y - 7.5, so the stem
                // is at X + 43.48 and the horizontal line is at Y + 52.5.
                double _left = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2 + Size * _lineHeightRatio;
                double _top = ReferenceCoordinate.Y - Size / 8;

                double _mid = _left + Size / 8;
                double _leftMid = _mid - GetBottomLineHalfWidth() / 2;
                double _rightMid = _mid + GetBottomLineHalfWidth() / 2;

                double _lineSpacing = GetBottomLineHalfWidth() / _numberOfLines;
                double _lineTop = _top + Size;


                GeometryHelpers.AddRectangleLeftArrow(context, _left, _top, Size / 4, GetBottomLineHalfWidth(), Size * _lineHeightRatio);
                // A new open figure keeps the stem from joining the block's path. It starts at the
                // Size/4 that was passed to the block helper.
                context.BeginFigure(new System.Windows.Point(_mid, _top + Size / 4), true, false);
                context.LineTo(new System.Windows.Point(_mid, _top + Size / 3), true, true);
                GeometryHelpers.AddSpring(context, _mid, _top + Size / 3, Size * _SpringRatio);
                context.LineTo(new System.Windows.Point(_mid, _lineTop), true, true);
                // The circles sit one sixth of the span in from each end of the horizontal line
                // and are centered half a diameter past it.
                GeometryHelpers.AddCircleRound(context, _leftMid + _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(context, _rightMid - _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddHorizontalLine(context, _leftMid, _rightMid, _lineTop);
                // The base line is offset by the circle diameter so it lies beyond the circles,
                // not through them.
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
        private double GetDiameter()
        {
            return _lineHeightRatio * Size * 2;
        }
		#endregion

		#region Internal Function
		internal override Coordinate GetReactionPoint()
		{
			// The reaction point is Size + 5 along +X at the reference's Y, which is X + 65 for
			// Size 60.
			var height = ReferenceCoordinate.Y;
			var width = ReferenceCoordinate.X + Size + 5;
			return RotateAboutReferenceCoordinate(new Coordinate(width, height));
		}
		#endregion
	}
}
