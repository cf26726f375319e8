/*
 * Draws a support symbol of a square at the reference point with a vertical leg on each side. Each
 * leg has six diagonal hatch ticks on its outer side and two small circles on its inner side, all
 * scaled from Size. A reaction point below the symbol is computed unrotated and then rotated
 * through the base class. Position types map to rotations of 0 or 180 degrees.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Enums = DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports
{
    internal class IntermediateRotationalSupportShape : SupportShape
    {
        const double _numberOfLines = 12;
        const double _lineHeightRatio = 1 / 6.0;

        /// <summary>
        /// Only Start and End are accepted; every other position type throws.
        /// </summary>
        static double GetRotation(Enums.PositionType positionType)
        {
            switch (positionType)
            {
                case Enums.PositionType.Start:
                    return 0;
                case Enums.PositionType.End:
                    return 180;
                default:
                    throw new Exception($"Unknown positionType - {positionType}");
            }
        }

        internal IntermediateRotationalSupportShape(Coordinate referenceCoordinate, double size, Enums.PositionType positionType) : base(referenceCoordinate, size, GetRotation(positionType))
        {
        }

        internal IntermediateRotationalSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }

        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                GeometryHelpers.AddSquare(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size);

                // The legs sit at ±0.8 × Size and run from 0.2 × Size to 1.2 × Size below the
                // reference point. For Size 30 that is X ± 24, from Y + 6 to Y + 36.
                var xLeg = Size * 0.8;
                var yStart = GetLineDown();
                GeometryHelpers.AddVerticalLine(context, ReferenceCoordinate.X + xLeg, ReferenceCoordinate.Y + yStart, ReferenceCoordinate.Y + Size + yStart);
                GeometryHelpers.AddVerticalLine(context, ReferenceCoordinate.X - xLeg, ReferenceCoordinate.Y + yStart, ReferenceCoordinate.Y + Size + yStart);

                // Six ticks spaced Size/5 apart (i = 0 to 5) cover the leg from top to bottom.
                // Each tick runs outward and down by Size/6, mirrored on the left leg.
                double delta = Size / 5;
                double lineHeight = GetsupportLineHeight();
                for (int i = 0; i < 6; i++)
                {
                    context.BeginFigure(new Point(ReferenceCoordinate.X + xLeg, ReferenceCoordinate.Y + yStart + delta * i), false, isClosed:true);
                    context.LineTo(new Point(ReferenceCoordinate.X + xLeg + lineHeight, ReferenceCoordinate.Y + yStart + delta * i + lineHeight), true, isSmoothJoin:true);

                    context.BeginFigure(new Point(ReferenceCoordinate.X - xLeg, ReferenceCoordinate.Y + yStart + delta * i), false, isClosed: true);
                    context.LineTo(new Point(ReferenceCoordinate.X - xLeg - lineHeight, ReferenceCoordinate.Y + yStart + delta * i + lineHeight), true, isSmoothJoin: true);
                }

                // The diameter is 0.8 × Size − 0.5 × Size = 0.3 × Size, and each circle is inset
                // by half of it from its leg. For Size 30 the diameter is 9, with centres at X ±
                // 19.5 and at Y + 10.5 and Y + 24.
                double circleDiameter = xLeg - Size / 2;
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X - xLeg + (circleDiameter) / 2, ReferenceCoordinate.Y + (circleDiameter) / 2 + yStart, circleDiameter);
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X - xLeg + (circleDiameter) / 2, ReferenceCoordinate.Y + xLeg, circleDiameter);

                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X + xLeg - (circleDiameter) / 2, ReferenceCoordinate.Y + (circleDiameter) / 2 + yStart, circleDiameter);
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X + xLeg - (circleDiameter) / 2, ReferenceCoordinate.Y + xLeg, circleDiameter);
            }

            return geometry;
        }

        private double GetLineDown()
        {
            return Size * 0.2;
        }

        private double GetsupportLineHeight()
        {
            return Size * _lineHeightRatio;
        }
        internal override Coordinate GetReactionPoint()
        {
            var diameter = Size; 

            // Adds the square height, the leg offset, the tick height and a 5 pixel gap. Size 30
            // gives Y + 46 before rotation.
            var y = ReferenceCoordinate.Y + diameter + GetLineDown() + GetsupportLineHeight() + 5;
            var x = ReferenceCoordinate.X;

            return RotateAboutReferenceCoordinate(new Coordinate(x, y));
        }
    }
}
