/*
 * Builds the WPF outline for an intermediate support made of two springs, each ending in a hinged,
 * hatched anchor. One spring hangs down to a horizontal ground line, and the other runs right to a
 * vertical wall line. All points are placed in unrotated coordinates taken from
 * ReferenceCoordinate, and every dimension is scaled from Size through the private helpers and
 * constants at the bottom. Each GeometryHelpers call appends to one open StreamGeometryContext.
 * GetReactionPoint places the reaction marker just past the wall hatching and then rotates it
 * about the reference point.
 */
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringSpringFixedIntermediateSSXSupportShape : SupportShape
    {
        #region Constructors
        internal SpringSpringFixedIntermediateSSXSupportShape(Coordinate referenceCoordinate, double size, double rotation)
            : base(referenceCoordinate, size, rotation) { }
        #endregion

        #region Properties
        /// <summary>
        /// Builds a new StreamGeometry on every read, so the outline always follows the current
        /// ReferenceCoordinate and Size.
        /// </summary>
        protected override Geometry DefiningGeometry { get { return GenerateGeometry(); } }
        #endregion

        #region Methods
        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();

            // The geometry is returned only after the using block, because WPF commits the drawn
            // figures to the StreamGeometry when the context is closed.
            using (StreamGeometryContext gc = geometry.Open())
            {
                double lineRight = ReferenceCoordinate.X + Size;
                // The ground line is centred on X + Size. With Size = 60, BottomLineHalfWidth ≈
                // 51.96, so the line runs from X + 34.02 to X + 85.98.
                double lineLeft = lineRight - GetBottomLineHalfWidth() / 2;

                double lineRight1 = lineRight + GetBottomLineHalfWidth() / 2;
                // Insets each hinge circle by a sixth of the bottom width from the ground line
                // ends, about 8.66 for Size 60.
                double circleX = GetBottomLineHalfWidth() / 6;

                double lineY = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;
                // The spring starts half a bottom width below the reference Y, and the ground line
                // sits Size / 2 lower. For Size 60 that is Y + 25.98 and Y + 55.98.
                double rectangle1Bottom = lineY + Size / 2;

                GeometryHelpers.AddSpring(gc, lineRight, lineY, GetSpringSize());
                gc.LineTo(new Point(lineRight, rectangle1Bottom), true, true);

                // fixed
                GeometryHelpers.AddCircleRound(gc, lineLeft + circleX, rectangle1Bottom + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(gc, lineRight1 - circleX, rectangle1Bottom + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddHorizontalLine(gc, lineLeft, lineRight1, rectangle1Bottom);
                // The hatching starts one diameter below the ground line, under the hinge circles,
                // with _numberOfLines ticks of length GetLineHeight.
                GeometryHelpers.AddSupportLine(gc, lineLeft, lineRight1, rectangle1Bottom + GetDiameter(), GetLineHeight(), _numberOfLines);


                // second spring
                double lineYVertical = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;
                double lineYVertical1 = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;
                double rectangleVerticalRight = ReferenceCoordinate.X + Size;

                // Places a block at X + Size / 8 whose top is half a bottom width above the
                // reference Y.
                GeometryHelpers.AddRectangle(gc, ReferenceCoordinate.X + Size / 8, ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2, GetBottomLineHalfWidth(), Size / 4);

                // The horizontal lead-in runs from X + Size / 4 to X + Size / 3, where the coils
                // begin. After the coils, a straight line reaches the wall at X + Size.
                gc.BeginFigure(new Point(ReferenceCoordinate.X + Size / 4, ReferenceCoordinate.Y), true, false);
                gc.LineTo(new Point(ReferenceCoordinate.X + (Size / 3), ReferenceCoordinate.Y), true, true);
                GeometryHelpers.AddSpringToRight(gc, ReferenceCoordinate.X + (Size / 3), ReferenceCoordinate.Y, GetSpringSize());
                gc.LineTo(new Point(rectangleVerticalRight, ReferenceCoordinate.Y), true, true);

                GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical + circleX, GetDiameter());
                GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical1 - circleX, GetDiameter());
                GeometryHelpers.AddVerticalLine(gc, rectangleVerticalRight, lineYVertical, lineYVertical1);
                // The wall hatching is offset one diameter to the right of the wall line, past the
                // hinge circles.
                GeometryHelpers.AddSupportLineVertical(gc, rectangleVerticalRight + GetDiameter(), lineYVertical, lineYVertical1, GetLineHeight(), _numberOfLines);
            }

            return geometry;
        }

        private double GetFigureHalfWidth()
        {
            // Returns Size / tan 60°, that is Size / √3 ≈ 0.577 · Size, with the angle converted
            // from degrees to radians first. For Size 60 this is ≈ 34.64.
            return Size / Math.Tan((Math.PI / 180) * 60);
        }

        private double GetBottomLineHalfWidth()
        {
            return GetFigureHalfWidth() * _bottomLineWidthRatio;
        }

        private double GetDiameter()
        {
            // Twice the line height, so the hinge diameter is Size / 3, or 20 for Size 60.
            return _lineHeightRatio * Size * 2;
        }

        private double GetLineHeight()
        {
            return _lineHeightRatio * Size;
        }

        private double GetSpringSize()
        {
            return Size * _SpringRatio;
        }
        #endregion

        #region SupportMethods
        internal override Coordinate GetReactionPoint()
        {
            double topY = ReferenceCoordinate.Y;
            // X + Size is the wall line. Adding the diameter, the hatch line height and a fixed 5
            // units puts the point beyond the hatching, at X + 95 for Size 60. The 5 does not
            // scale with Size.
            double leftX = ReferenceCoordinate.X + Size + GetDiameter() + GetLineHeight() + 5;

            return RotateAboutReferenceCoordinate(new Coordinate(leftX, topY));
        }
        #endregion

        //---------------------------------------------------------------------
        #region Constants
        const double _bottomLineWidthRatio = 1.5; //bottomLineLength of circular fulcrum/triangle printing width
        const int _numberOfLines = 6;
        /// <summary>
        /// Written as 1d / 6d so the division happens in double. The integer expression 1 / 6 would
        /// give 0, which would shrink the circles and the hatching to nothing.
        /// </summary>
        const double _lineHeightRatio = 1d / 6d;
        private const double _SpringRatio = 0.4;
        #endregion
    }
}
