/*
 * Draws an end roller support with a spring and no block, oriented either by a PositionType or by
 * an explicit rotation. A single open figure starts at the reference coordinate and runs to Y +
 * Size/3. It continues through a spring helper called with two-fifths of Size, then straight on to
 * Y + Size. Two circles under a horizontal line and a base line one diameter further finish the
 * figure. For Size 60 the spring starts at Y + 20, and the horizontal line is at Y + 60 spanning X
 * ± 25.98.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringRollerSFFSupport : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpringRatio = 2.0 / 5.0;

        /// <summary>
        /// Start gives 0 and End gives 180. Any other value throws before the base constructor
        /// runs.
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
        internal SpringRollerSFFSupport(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        { }
        /// <summary>
        /// This overload takes the rotation value directly and skips the PositionType mapping.
        /// </summary>
        internal SpringRollerSFFSupport(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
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

                // The figure begins at the reference point itself, since no block is drawn before
                // the stem.
                context.BeginFigure(new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
                GeometryHelpers.AddSpring(context, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, Size * _SpringRatio);
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X, _lineTop), true, true);
                // The circle centers are inset by _lineSpacing, one sixth of the span (8.66 for
                // Size 60), and lie half a diameter past _lineTop.
                GeometryHelpers.AddCircleRound(context, _left + _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(context, _right - _lineSpacing, _lineTop + GetDiameter() / 2, GetDiameter());

                GeometryHelpers.AddHorizontalLine(context, _left, _right, _lineTop);

				// The base line's Y adds the circle diameter so the base is drawn beyond the
				// circles.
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
            // The reaction point stacks Size, the diameter, the base line height and 5 along +Y: Y
            // + 95 for Size 60.
            var height = ReferenceCoordinate.Y + Size + GetDiameter() + GetLineHeight() + 5;
            var width = ReferenceCoordinate.X;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
