/*
 * Draws a start or end spring support as one WPF stream geometry. It puts a spiral at the
 * reference point and a vertical line down by Size. Two circles sit below a base centered under
 * the reference point, with a support line beneath. The position type becomes a rotation of 0 or
 * 180 degrees, which the base class applies when rendering and GetReactionPoint applies to its
 * point.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class FixedFreeSpringXFSSupportShape : SupportShape
    {
        private const double _bottomLineWidthRatio = 1.5;
        private const int _numberOfLines = 6;
        private const double _lineHeightRatio = 1 / 6.0;

        private const double _SpiralRatio = 1 / 3.0;

        /// <summary>
        /// Start maps to 0 and End to 180, turning the whole drawing about the reference point; any
        /// other value throws. SupportsFactoryXFS routes Intermediate to another shape before this
        /// is reached.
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
                    throw new System.Exception($"Unknown positionType - {positionType}");
            }
        }


        internal FixedFreeSpringXFSSupportShape(Coordinate referenceCoordinate, double size, PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        {

        }
        
        /// <summary>
        /// Takes an explicit angle and skips GetRotation's check; SupportsFactoryFXS uses it with
        /// -90.
        /// </summary>
        internal FixedFreeSpringXFSSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }


        protected override Geometry DefiningGeometry => GenerateGeometry();

        private Geometry GenerateGeometry()
        {
            var streamGeometry = new StreamGeometry();

            // The using block closes the context before the geometry is returned, finishing its
            // contents; every read of DefiningGeometry builds a new one.
            using (var streamGeometryContext = streamGeometry.Open())
            {
                //spring geometry

                double x1 = ReferenceCoordinate.X - (GetBottomLineHalfWidth() / 2);
                // For Size 60 the base runs from X − 25.98 to X + 25.98, a full width equal to
                // GetBottomLineHalfWidth ≈ 51.96.
                double x2 = ReferenceCoordinate.X + (GetBottomLineHalfWidth() / 2);

                double diameterMar = GetBottomLineHalfWidth() / 6;
                double yBottomOfSpring = ReferenceCoordinate.Y + Size;

                GeometryHelpers.AddSpiral(streamGeometryContext, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetWidth());

                streamGeometryContext.LineTo(new Point(ReferenceCoordinate.X, yBottomOfSpring), true, true);

                GeometryHelpers.AddCircleRound(streamGeometryContext, x1 + diameterMar, yBottomOfSpring + GetDiameter() / 2, GetDiameter());
                GeometryHelpers.AddCircleRound(streamGeometryContext, x2 - diameterMar, yBottomOfSpring + GetDiameter() / 2, GetDiameter());

                //line geometry
                GeometryHelpers.AddHorizontalLine(streamGeometryContext, x1, x2, yBottomOfSpring);
                GeometryHelpers.AddSupportLine(streamGeometryContext, x1, x2, yBottomOfSpring + GetDiameter(), GetLineHeight(), _numberOfLines);
            }

            return streamGeometry;

        }


        private double GetWidth()
        {
            return Size * _SpiralRatio;
        }

        private double GetFigureHalfWidth()
        {
            return Size / System.Math.Tan(60 * System.Math.PI / 180);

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


        internal override Coordinate GetReactionPoint()
        {
            // For Size 60 this is Y + 60 + 20 + 10 + 5 = Y + 95, just under the support line. At
            // End's 180 degrees the rotation moves it to Y − 95.
            var yCoordinate = ReferenceCoordinate.Y + Size + GetDiameter() + GetLineHeight() + PXMarginToReaction;
            var xCoordinate = ReferenceCoordinate.X;

            return RotateAboutReferenceCoordinate(new Coordinate(xCoordinate, yCoordinate));
        }

    }
}
