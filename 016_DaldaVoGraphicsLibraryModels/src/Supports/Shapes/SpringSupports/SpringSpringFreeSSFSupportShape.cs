/*
 * Builds the WPF outline for an end support with a vertical spring down to a hinged, hatched
 * ground line and a horizontal spring out to a hinged, hatched wall. Both springs start at the
 * reference point itself. The PositionType constructor maps Start to rotation 0 and End to 180.
 * GenerateGeometry draws the horizontal spring to the left only when the rotation is exactly 180,
 * and to the right otherwise. GetReactionPoint mirrors its offset with the same test, and all
 * sizes come from Size through the shared private helpers.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringSpringFreeSSFSupportShape : SupportShape
    {
        #region Constructors
        /// <summary>
        /// The rotation is produced by the static GetRotation because instance members cannot be
        /// used in the base constructor call.
        /// </summary>
        internal SpringSpringFreeSSFSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType)
            : base(referenceCoordinate, size, GetRotation(positionType)) { }
        internal SpringSpringFreeSSFSupportShape(Coordinate referenceCoordinate, double size, double rotation)
            : base(referenceCoordinate, size, rotation) { }
        #endregion

        #region Properties
        /// <summary>
        /// Builds a new StreamGeometry on each read, so the outline always reflects the current
        /// state.
        /// </summary>
        protected override Geometry DefiningGeometry { get { return GenerateGeometry(); } }

        /// <summary>
        /// Maps Start to 0 and End to 180 degrees. Any other PositionType value throws an Exception
        /// naming the value.
        /// </summary>
        private static double GetRotation(PositionType positionType)
        {
            switch (positionType)
            {
                case PositionType.Start:
                    return 0;
                case PositionType.End:
                    return 180;
                default:
                    throw new Exception($"Unknown positionType - {positionType}");
            }
        }
        #endregion

        #region Methods
        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();

            using (StreamGeometryContext gc = geometry.Open())
            {
                // Uses an exact comparison, so only 180 itself selects the mirrored drawing.
                // Values such as 90 or 270 use the normal layout.
                if (Rotation == 180)
                {
                    GenerateReverseGeometry(gc);
                }
                else
                {
                    GenerateNormalGeometry(gc);
                }

            }

            return geometry;
        }

        private void GenerateNormalGeometry(StreamGeometryContext gc)
        {
            // The ground line is centred on the reference X and spans X ± 25.98 for Size 60. The
            // hinge circles are inset 8.66 from each end.
            double lineLeft = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
            double lineRight = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
            double circleX = GetBottomLineHalfWidth() / 6;

            double lineBottomY = ReferenceCoordinate.Y + Size;
            // The vertical spring starts at the reference point and runs straight to Y + Size / 3.
            // The coils follow, then a line to the ground at Y + Size.
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
            GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, GetSpringSize());
            gc.LineTo(new Point(ReferenceCoordinate.X, lineBottomY), true, true);

            GeometryHelpers.AddCircleRound(gc, lineLeft + circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, lineRight - circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddHorizontalLine(gc, lineLeft, lineRight, lineBottomY);
            // The hatching sits one diameter below the ground line, beneath the hinge circles.
            GeometryHelpers.AddSupportLine(gc, lineLeft, lineRight, lineBottomY + GetDiameter(), GetLineHeight(), _numberOfLines);

            // right spring fix
            double lineYVertical = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;
            // The wall spans half a bottom width above and below the reference Y, so the
            // horizontal spring meets its midpoint.
            double lineYVertical1 = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;

            double rectangleVerticalRight = ReferenceCoordinate.X + Size;
            // The second figure also starts at the reference point, so both springs meet there.
            // The lead-in runs to X + Size / 3 before the coils.
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X + (Size / 3), ReferenceCoordinate.Y), true, true);
            GeometryHelpers.AddSpringToRight(gc, ReferenceCoordinate.X + (Size / 3), ReferenceCoordinate.Y, GetSpringSize());
            gc.LineTo(new Point(rectangleVerticalRight, ReferenceCoordinate.Y), true, true);

            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical + circleX, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical1 - circleX, GetDiameter());
            GeometryHelpers.AddVerticalLine(gc, rectangleVerticalRight, lineYVertical, lineYVertical1);
            // The hatching is offset one diameter right of the wall line, beyond the hinge
            // circles.
            GeometryHelpers.AddSupportLineVertical(gc, rectangleVerticalRight + GetDiameter(), lineYVertical, lineYVertical1, GetLineHeight(), _numberOfLines);
        }

        private void GenerateReverseGeometry(StreamGeometryContext gc)
        {
            // The vertical spring and ground support match GenerateNormalGeometry. Only the
            // horizontal spring and wall are mirrored to the left.
            double lineLeft = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
            double lineRight = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
            double circleX = GetBottomLineHalfWidth() / 6;

            double lineBottomY = ReferenceCoordinate.Y + Size;
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
            GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, GetSpringSize());
            gc.LineTo(new Point(ReferenceCoordinate.X, lineBottomY), true, true);

            GeometryHelpers.AddCircleRound(gc, lineLeft + circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, lineRight - circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddHorizontalLine(gc, lineLeft, lineRight, lineBottomY);
            GeometryHelpers.AddSupportLine(gc, lineLeft, lineRight, lineBottomY + GetDiameter(), GetLineHeight(), _numberOfLines);

            // left spring fix
            double lineYVertical = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;
            double lineYVertical1 = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;

            // Holds X - Size, the wall line on the left side in this layout.
            double rectangleVerticalRight = ReferenceCoordinate.X - Size;
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X - (Size / 3), ReferenceCoordinate.Y), true, true);
            // AddSpringToLeft starts at X - Size / 3, mirroring the X + Size / 3 start of the
            // normal layout.
            GeometryHelpers.AddSpringToLeft(gc, ReferenceCoordinate.X - (Size / 3), ReferenceCoordinate.Y, GetSpringSize());
            gc.LineTo(new Point(rectangleVerticalRight, ReferenceCoordinate.Y), true, true);

            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight - GetDiameter() / 2, lineYVertical + circleX, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight - GetDiameter() / 2, lineYVertical1 - circleX, GetDiameter());
            GeometryHelpers.AddVerticalLine(gc, rectangleVerticalRight, lineYVertical, lineYVertical1);
            // The circles and hatching move one diameter left, and the line height is passed
            // negated. These are the sign changes that mirror the wall.
            GeometryHelpers.AddSupportLineVertical(gc, rectangleVerticalRight - GetDiameter(), lineYVertical, lineYVertical1, -GetLineHeight(), _numberOfLines);
        }

        private double GetFigureHalfWidth()
        {
            // Returns Size / tan 60° with degrees converted to radians, about 34.64 for Size 60.
            return Size / Math.Tan((Math.PI / 180) * 60);
        }

        private double GetBottomLineHalfWidth()
        {
            return GetFigureHalfWidth() * _bottomLineWidthRatio;
        }

        private double GetDiameter()
        {
            // Returns twice the line height, so the hinge diameter is Size / 3.
            return _lineHeightRatio * Size * 2;
        }

        private double GetLineHeight()
        {
            return _lineHeightRatio * Size;
        }

        private double GetSpringSize()
        {
            // Returns 0.4 · Size, which is 24 for Size 60.
            return Size * _SpringRatio;
        }
        #endregion

        #region SupportMethods
        internal override Coordinate GetReactionPoint()
        {
            double centerY = ReferenceCoordinate.Y;
            double centerX;

            // Uses the same exact-180 test as GenerateGeometry, so the point moves with the wall:
            // X - 95 instead of X + 95 for Size 60.
            if (Rotation == 180)
            {
                centerX = ReferenceCoordinate.X - Size - this.GetDiameter() - this.GetLineHeight() - 5;
            }
            else
            {
                centerX = ReferenceCoordinate.X + Size + this.GetDiameter() + this.GetLineHeight() + 5;
            }

            // The chosen point is then rotated about the reference coordinate.
            return RotateAboutReferenceCoordinate(new Coordinate(centerX, centerY));
        }
        #endregion

        //---------------------------------------------------------------------
        #region Constants
        const double _bottomLineWidthRatio = 1.5; //bottomLineLength of circular fulcrum/triangle printing width
        /// <summary>
        /// The number of hatch ticks drawn under the ground line and beside the wall.
        /// </summary>
        const int _numberOfLines = 6;
        /// <summary>
        /// Uses double division. The integer expression 1 / 6 would be 0.
        /// </summary>
        const double _lineHeightRatio = 1d / 6d;
        private const double _SpringRatio = 0.4;
        #endregion
    }
}
