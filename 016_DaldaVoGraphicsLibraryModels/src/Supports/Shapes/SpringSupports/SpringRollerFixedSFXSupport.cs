/*
 * Draws an end roller support with a spring, oriented either by a PositionType or by an explicit
 * rotation. The figure runs along +Y from the reference: a block at the reference, a separate stem
 * from Y + Size/4 to Y + Size/3, and a spring helper called with two-fifths of Size. A straight
 * line then reaches Y + Size, where two circles sit under a horizontal line, and a base line lies
 * one circle diameter further. The reaction point lies beyond all of these, and every offset
 * scales with Size.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringRollerFixedSFXSupport : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpringRatio = 2.0 / 5.0;

        /// <summary>
        /// Start maps to 0 and End to 180. Any other value throws, so construction fails before the
        /// base constructor runs.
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
        /// <summary>
        /// The rotation comes from GetRotation, which is called while the base constructor's
        /// arguments are evaluated.
        /// </summary>
        internal SpringRollerFixedSFXSupport(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        { }
        /// <summary>
        /// This overload takes the rotation value directly and skips the PositionType mapping.
        /// </summary>
        internal SpringRollerFixedSFXSupport(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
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
                // _left and _right center the horizontal line and the base line on the reference
                // X, at X ∓ 25.98 for Size 60.
                double _left = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
                double _right = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;

                double _lineSpacing = GetBottomLineHalfWidth() / _numberOfLines;
                double _lineTop = ReferenceCoordinate.Y + Size;

                GeometryHelpers.AddRectangle(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size / 4, GetBottomLineHalfWidth());
                // A new open figure starts at Y + Size/4, the same Size/4 passed to the block
                // helper, so the stem does not join the block's path.
                context.BeginFigure(new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 4), true, false);
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
                GeometryHelpers.AddSpring(context, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, Size * _SpringRatio);
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X, _lineTop), true, true);
                // The circles are inset one sixth of the span from each end (8.66 for Size 60) and
                // centered half a diameter past _lineTop.
                GeometryHelpers.AddCircleRound(context, _left + _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(context, _right - _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());

                GeometryHelpers.AddHorizontalLine(context, _left, _right, _lineTop);

				// The base line is pushed one diameter past the horizontal line so it sits on the
				// far side of the circles.
				GeometryHelpers.AddSupportLine(context, _left, _right, _lineTop + GetDiameter(), GetLineHeight(), _numberOfLines);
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
        #endregion

        #region Internal Function
        internal override Coordinate GetReactionPoint()
        {
            // This stacks Size, the circle diameter, the base line height and a 5-unit gap: for
            // Size 60, Y + 60 + 20 + 10 + 5 = Y + 95.
            var height = ReferenceCoordinate.Y + Size + GetDiameter() + GetLineHeight() + 5;
            var width = ReferenceCoordinate.X;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
