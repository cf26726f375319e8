/*
 * Builds the WPF outline for an end support: a vertical spring down to a hinged, hatched ground
 * line, plus a horizontal spring out to a hinged, hatched wall. The PositionType constructor turns
 * Start into rotation 0 and End into 180. GenerateGeometry chooses a drawing routine on that exact
 * value: 180 puts the side spring and wall to the left of the reference point, and any other
 * rotation puts them to the right. Both routines use the same Size-scaled dimension helpers.
 * GetReactionPoint mirrors its X offset with the same test before rotating about the reference
 * point.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringSpringFixedSSXSupport : SupportShape
    {
        #region Constructors
        /// <summary>
        /// The rotation comes from the static GetRotation because the value is needed in the base
        /// constructor call, where no instance member is available yet.
        /// </summary>
        internal SpringSpringFixedSSXSupport(Coordinate referenceCoordinate, double size, PositionType positionType)
            : base(referenceCoordinate, size, GetRotation(positionType)) { }
        internal SpringSpringFixedSSXSupport(Coordinate referenceCoordinate, double size, double rotation)
            : base(referenceCoordinate, size, rotation) { }
        #endregion

        #region Properties
        /// <summary>
        /// Builds a fresh StreamGeometry on each read, so a change to Size or ReferenceCoordinate
        /// shows up on the next render.
        /// </summary>
        protected override Geometry DefiningGeometry { get { return GenerateGeometry(); } }

        /// <summary>
        /// Maps Start to 0 and End to 180 degrees. Any other PositionType value throws a plain
        /// Exception that names it, so construction fails instead of drawing an undefined
        /// orientation.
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

            // The figures are committed to the geometry when this context is disposed, so the
            // return must stay after the using block.
            using (StreamGeometryContext gc = geometry.Open())
            {
                // Uses an exact double comparison. Only a rotation of exactly 180, as GetRotation
                // returns for End, selects the mirrored layout; 90, 270 or 179.999 all fall
                // through to the normal drawing.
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
            // The ground line is centred on the reference X. For Size 60 it runs from X - 25.98 to
            // X + 25.98, with the hinge circles inset 8.66 from each end.
            double lineLeft = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
            double lineRight = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
            double circleX = GetBottomLineHalfWidth() / 6;

            double lineBottomY = ReferenceCoordinate.Y + Size;
            // The block at the reference point is drawn first. The spring's lead-in then starts at
            // Y + Size / 4, the coils begin at Y + Size / 3, and a straight run ends at the ground
            // line at Y + Size.
            GeometryHelpers.AddRectangle(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size / 4, GetBottomLineHalfWidth());
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 4), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
            GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, GetSpringSize());
            gc.LineTo(new Point(ReferenceCoordinate.X, lineBottomY), true, true);

            GeometryHelpers.AddCircleRound(gc, lineLeft + circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, lineRight - circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddHorizontalLine(gc, lineLeft, lineRight, lineBottomY);
            // The hatching is placed one diameter below the ground line, under the hinge circles.
            GeometryHelpers.AddSupportLine(gc, lineLeft, lineRight, lineBottomY + GetDiameter(), GetLineHeight(), _numberOfLines);

            // right spring fix
            double lineYVertical = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 8;
            // The side spring is raised to Y + BottomLineHalfWidth / 8, and the wall spans half a
            // bottom width on either side of it. For Size 60 the spring sits at Y + 6.5 and the
            // wall runs from Y - 19.48 to Y + 32.47.
            double lineYVertical1 = lineYVertical - GetBottomLineHalfWidth() / 2;
            double lineYVertical2 = lineYVertical + GetBottomLineHalfWidth() / 2;

            double rectangleVerticalRight = ReferenceCoordinate.X + Size;
            // The side spring leaves from the right end of the ground line span (X + 25.98 for
            // Size 60). It runs straight to X + Size / 2, where the coils start, and ends at the
            // wall at X + Size.
            gc.BeginFigure(new Point(ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2, lineYVertical), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X + (Size / 2), lineYVertical), true, true);
            GeometryHelpers.AddSpringToRight(gc, ReferenceCoordinate.X + (Size / 2), lineYVertical, GetSpringSize());
            gc.LineTo(new Point(rectangleVerticalRight, lineYVertical), true, true);

            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical1 + circleX, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical2 - circleX, GetDiameter());
            GeometryHelpers.AddVerticalLine(gc, rectangleVerticalRight, lineYVertical1, lineYVertical2);
            // The wall hatching sits one diameter to the right of the wall line, beyond the hinge
            // circles.
            GeometryHelpers.AddSupportLineVertical(gc, rectangleVerticalRight + GetDiameter(), lineYVertical1, lineYVertical2, GetLineHeight(), _numberOfLines);
        }

        private void GenerateReverseGeometry(StreamGeometryContext gc)
        {
            // The vertical spring and ground support are drawn exactly as in
            // GenerateNormalGeometry. Only the side spring and wall are mirrored to the left of
            // the reference point.
            double lineLeft = ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2;
            double lineRight = ReferenceCoordinate.X + GetBottomLineHalfWidth() / 2;
            double circleX = GetBottomLineHalfWidth() / 6;

            double lineBottomY = ReferenceCoordinate.Y + Size;
            GeometryHelpers.AddRectangle(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size / 4, GetBottomLineHalfWidth());
            gc.BeginFigure(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 4), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3), true, true);
            GeometryHelpers.AddSpring(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y + Size / 3, GetSpringSize());
            gc.LineTo(new Point(ReferenceCoordinate.X, lineBottomY), true, true);

            GeometryHelpers.AddCircleRound(gc, lineLeft + circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, lineRight - circleX, lineBottomY + GetDiameter() / 2, GetDiameter());
            GeometryHelpers.AddHorizontalLine(gc, lineLeft, lineRight, lineBottomY);
            GeometryHelpers.AddSupportLine(gc, lineLeft, lineRight, lineBottomY + GetDiameter(), GetLineHeight(), _numberOfLines);

            // left spring fix
            double lineYVertical = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 8;
            double lineYVertical1 = lineYVertical - GetBottomLineHalfWidth() / 2;
            double lineYVertical2 = lineYVertical + GetBottomLineHalfWidth() / 2;

            // Holds X - Size, the position of the wall line on the left side in this layout.
            double rectangleVerticalRight = ReferenceCoordinate.X - Size;
            gc.BeginFigure(new Point(ReferenceCoordinate.X - GetBottomLineHalfWidth() / 2, lineYVertical), true, false);
            gc.LineTo(new Point(ReferenceCoordinate.X - (Size / 2), lineYVertical), true, true);
            // The coils are added with AddSpringToLeft starting at X - Size / 2, the mirror of the
            // normal start point.
            GeometryHelpers.AddSpringToLeft(gc, ReferenceCoordinate.X - (Size / 2), lineYVertical, GetSpringSize());
            gc.LineTo(new Point(rectangleVerticalRight, lineYVertical), true, true);

            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight - GetDiameter() / 2, lineYVertical1 + circleX, GetDiameter());
            GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight - GetDiameter() / 2, lineYVertical2 - circleX, GetDiameter());
            GeometryHelpers.AddVerticalLine(gc, rectangleVerticalRight, lineYVertical1, lineYVertical2);
            // The circle centres and the hatching offset move one diameter to the left, and the
            // line height is passed negated. These are the only sign changes to the wall compared
            // with the normal layout.
            GeometryHelpers.AddSupportLineVertical(gc, rectangleVerticalRight - GetDiameter(), lineYVertical1, lineYVertical2, -GetLineHeight(), _numberOfLines);
        }

        private double GetFigureHalfWidth()
        {
            // Returns Size / tan 60° with degrees converted to radians, about 34.64 for Size 60.
            // It is the base for every width used above.
            return Size / Math.Tan((Math.PI / 180) * 60);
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
            // Returns Size / 6, which is 10 for Size 60. It is used both as the hatch tick length
            // and as half the hinge diameter.
            return _lineHeightRatio * Size;
        }

        private double GetSpringSize()
        {
            // Returns 0.4 · Size, so the spring size is 24 for Size 60.
            return Size * _SpringRatio;
        }
        #endregion

        #region SupportMethods
        internal override Coordinate GetReactionPoint()
        {
            double centerY = ReferenceCoordinate.Y;
            double centerX;

            // Repeats the exact-180 test from GenerateGeometry, so the reaction point follows the
            // wall to the left: X - 95 instead of X + 95 for Size 60.
            if (Rotation == 180)
            {
                centerX = ReferenceCoordinate.X - Size - this.GetDiameter() - this.GetLineHeight() - 5;
            }
            else
            {
                centerX = ReferenceCoordinate.X + Size + this.GetDiameter() + this.GetLineHeight() + 5;
            }

            // After the mirror choice, the point is rotated about the reference coordinate.
            return RotateAboutReferenceCoordinate(new Coordinate(centerX, centerY));
        }
        #endregion

        //---------------------------------------------------------------------
        #region Constants
        const double _bottomLineWidthRatio = 1.5; //bottomLineLength of circular fulcrum/triangle printing width
        /// <summary>
        /// The number of hatch ticks passed to both AddSupportLine and AddSupportLineVertical.
        /// </summary>
        const int _numberOfLines = 6;
        /// <summary>
        /// Written as 1d / 6d to force double division. The integer expression 1 / 6 would be 0 and
        /// collapse the circles and the hatching.
        /// </summary>
        const double _lineHeightRatio = 1d / 6d;
        private const double _SpringRatio = 0.4;
        #endregion
    }
}
