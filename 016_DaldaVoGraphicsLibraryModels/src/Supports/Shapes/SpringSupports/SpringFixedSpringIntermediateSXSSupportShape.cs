/*
 * Draws a spring support with a spiral followed by a spring. The spiral sits at the reference
 * coordinate, and a connector runs two GetWidth lengths along +X, then along +Y to the spring. A
 * straight stem then continues to a base line at Y + Size. The steps after the spiral use LineTo,
 * so they extend whatever figure the spiral helper leaves open. For Size 60 the stem is at X + 40,
 * the spring starts at Y + 25, and the base line spans X + 40 ± 25.98.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringFixedSpringIntermediateSXSSupportShape : SupportShape
    {
        private const double _bottomLineWidthRatio = 3.0 / 2.0;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1.0 / 6.0;
        private const double _SpiralRatio = 1.0 / 3.0;

        #region constructor
        internal SpringFixedSpringIntermediateSXSSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation) 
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
                // This is the stem's offset, two GetWidth lengths. _left and _right center the
                // base line on the stem rather than on the reference X.
                var _spiralX = GetWidth() * 2;
                double _left = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2 + _spiralX;
                double _right = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2 + _spiralX;

                double _bottomLine = ReferenceCoordinate.Y + Size;


                GeometryHelpers.AddSpiralToRight(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetWidth());
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X + _spiralX, ReferenceCoordinate.Y), true, true);
                // The line drops to GetSpiralBottom so that the spring helper starts exactly where
                // the connector ends.
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X + _spiralX, ReferenceCoordinate.Y + GetSpiralBottom()), true, true);
                GeometryHelpers.AddSpring(context, ReferenceCoordinate.X + _spiralX, ReferenceCoordinate.Y + GetSpiralBottom(), GetWidth());
                context.LineTo(new System.Windows.Point(ReferenceCoordinate.X + _spiralX, _bottomLine), true, true);
                GeometryHelpers.AddSupportLine(context, _left, _right, _bottomLine, GetLineHeight(), _numberOfLines);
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
        /// This is 1.25 times GetWidth. The expression is evaluated left to right on doubles, so 5
        /// / 4 is never integer-divided: Size 60 gives 60 / 3 * 5 / 4 = 25.
        /// </summary>
        private double GetSpiralBottom()
        {
            return Size * _SpiralRatio * 5 / 4;
        }
        private double GetLineHeight()
        {
            return _lineHeightRatio * Size;
        }

        #endregion

        #region Internal Function
        internal override Coordinate GetReactionPoint()
        {
            // The reaction point is placed Size + 5 along +X at the reference's Y, which is X + 65
            // for Size 60.
            var height = ReferenceCoordinate.Y;
            var width = ReferenceCoordinate.X + Size + 5;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}
