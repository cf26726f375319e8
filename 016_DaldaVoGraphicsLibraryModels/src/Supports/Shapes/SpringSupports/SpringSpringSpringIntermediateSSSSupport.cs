/*
 * Builds the WPF outline for an intermediate support with a vertical spring down to a hinged,
 * hatched ground line. A horizontal element starts with a spiral at the reference point, continues
 * with spring coils and ends at a hinged, hatched wall. All dimensions are scaled from Size
 * through the private helpers, including the spiral width, and the points are unrotated around
 * ReferenceCoordinate. GetReactionPoint places the marker beyond the wall hatching and rotates it
 * about the reference point.
 */
using System;
using System.Windows;
using System.Windows.Media;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class SpringSpringSpringIntermediateSSSSupport : SupportShape
    {
        #region Constructors
        internal SpringSpringSpringIntermediateSSSSupport(Coordinate referenceCoordinate, double size, double rotation)
            : base(referenceCoordinate, size, rotation)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Builds a new StreamGeometry on every read, so the outline follows the current Size and
        /// ReferenceCoordinate.
        /// </summary>
        protected override Geometry DefiningGeometry { get { return GenerateGeometry(); } }
        #endregion

        #region Methods
        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();

            // The figures become part of the geometry when the context is disposed, so the return
            // stays after the using block.
            using (StreamGeometryContext gc = geometry.Open())
            {
                double lineRight = ReferenceCoordinate.X + Size;
                // The ground line is centred on X + Size, spanning X + 34.02 to X + 85.98 for Size
                // 60.
                double lineLeft = lineRight - GetBottomLineHalfWidth() / 2;

                double lineRight1 = lineRight + GetBottomLineHalfWidth() / 2;
                double circleX = GetBottomLineHalfWidth() / 6;

                double lineY = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;
                // The spring starts half a bottom width below the reference Y and reaches the
                // ground line Size / 2 lower, at Y + 55.98 for Size 60.
                double rectangle1Bottom = lineY + Size / 2;

                GeometryHelpers.AddSpring(gc, lineRight, lineY, GetSpringSize());
                gc.LineTo(new Point(lineRight, rectangle1Bottom), true, true);

                // fixed
                GeometryHelpers.AddCircleRound(gc, lineLeft + circleX, rectangle1Bottom + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(gc, lineRight1 - circleX, rectangle1Bottom + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddHorizontalLine(gc, lineLeft, lineRight1, rectangle1Bottom);
                // The hatching is drawn one diameter below the ground line, under the hinge
                // circles.
                GeometryHelpers.AddSupportLine(gc, lineLeft, lineRight1, rectangle1Bottom + GetDiameter(), GetLineHeight(), _numberOfLines);

                // second spring
                double lineYVertical = ReferenceCoordinate.Y - GetBottomLineHalfWidth() / 2;
                // The wall spans Y ± 25.98 for Size 60, centred on the reference Y.
                double lineYVertical1 = ReferenceCoordinate.Y + GetBottomLineHalfWidth() / 2;
                double rectangleVerticalRight = ReferenceCoordinate.X + Size;

                // The spiral starts at the reference point with width Size / 3 (20 for Size 60).
                // This is the same X + Size / 3 where the coils start on the next call.
                GeometryHelpers.AddSpiralToRight(gc, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetSpiralWidth());

                GeometryHelpers.AddSpringToRight(gc, ReferenceCoordinate.X + (Size / 3), ReferenceCoordinate.Y, GetSpringSize());
                // A straight line joins the coils to the wall at X + Size.
                gc.LineTo(new Point(rectangleVerticalRight, ReferenceCoordinate.Y), true, true);
                GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical + circleX, GetDiameter());
                GeometryHelpers.AddCircleRound(gc, rectangleVerticalRight + GetDiameter() / 2, lineYVertical1 - circleX, GetDiameter());
                GeometryHelpers.AddVerticalLine(gc, rectangleVerticalRight, lineYVertical, lineYVertical1);
                // The wall hatching is offset one diameter right of the wall line, clear of the
                // hinge circles.
                GeometryHelpers.AddSupportLineVertical(gc, rectangleVerticalRight + GetDiameter(), lineYVertical, lineYVertical1, GetLineHeight(), _numberOfLines);
            }

            return geometry;
        }

        private double GetSpiralWidth()
        {
            // Returns Size / 3, so the spiral ends where the spring coils begin.
            return Size * _SpiralRatio;
        }

        private double GetFigureHalfWidth()
        {
            // Returns Size / √3 by dividing by tan 60°, with degrees converted to radians; this is
            // ≈ 34.64 for Size 60.
            return Size / Math.Tan((Math.PI / 180) * 60);
        }

        private double GetBottomLineHalfWidth()
        {
            return GetFigureHalfWidth() * _bottomLineWidthRatio;
        }

        private double GetDiameter()
        {
            // Returns twice the line height, which is 20 for Size 60.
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
            // The point lies at the wall plus the diameter, the tick length and a fixed 5 units,
            // giving X + 95 for Size 60.
            double leftX = ReferenceCoordinate.X + Size + GetDiameter() + GetLineHeight() + 5;

            return RotateAboutReferenceCoordinate(new Coordinate(leftX, topY));
        }
        #endregion

        //---------------------------------------------------------------------
        #region Constants
        const double _bottomLineWidthRatio = 1.5; //bottomLineLength of circular fulcrum/triangle printing width
        const int _numberOfLines = 6;
        const double _lineHeightRatio = 1d / 6d;
        private const double _SpringRatio = 0.4;
        /// <summary>
        /// Written as 1d / 3d so the ratio stays a double. The integer expression 1 / 3 would be 0
        /// and give the spiral zero width.
        /// </summary>
        private const double _SpiralRatio = 1d / 3d;
        #endregion
    }
}
