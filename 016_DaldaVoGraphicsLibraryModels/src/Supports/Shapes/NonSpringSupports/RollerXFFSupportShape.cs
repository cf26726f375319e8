/*
 * Draws a support symbol of a pentagon at the reference point with a vertical leg on each side.
 * Each leg has six diagonal hatch ticks outward and two small circles inward, all scaled from
 * Size. It also gives a reaction point below the symbol, rotated about the reference point. Unlike
 * the other supports here, it is built only from an explicit rotation, with no position-type
 * mapping.
 */
using System.Windows;
using System.Windows.Media;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports
{
    internal class RollerXFFSupportShape : SupportShape
    {
        const double _numberOfLines = 6;
        const double _lineHeightRatio = 1 / 6.0;

        internal RollerXFFSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }

        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                GeometryHelpers.Addpentagon(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, Size);

                // The legs are at X ± 0.8 × Size and span Y + 0.2 × Size to Y + 1.2 × Size. Size
                // 30 places them at X ± 24, from Y + 6 to Y + 36.
                var xLeg = Size * 0.8;
                GeometryHelpers.AddVerticalLine(context, ReferenceCoordinate.X + xLeg, ReferenceCoordinate.Y + GetLineDown(), ReferenceCoordinate.Y + Size + GetLineDown());
                GeometryHelpers.AddVerticalLine(context, ReferenceCoordinate.X - xLeg, ReferenceCoordinate.Y + GetLineDown(), ReferenceCoordinate.Y + Size + GetLineDown());

                double delta = Size / 5;
                double lineHeight = _lineHeightRatio * Size;
                // Six ticks spaced Size/5 apart reach from the top to the bottom of each leg. Each
                // tick runs outward and down by Size/6.
                for (int i = 0; i < 6; i++)
                {
                    context.BeginFigure(new Point(ReferenceCoordinate.X + xLeg, ReferenceCoordinate.Y + GetLineDown() + (delta * i)), false, isClosed: true);
                    context.LineTo(new Point(ReferenceCoordinate.X + xLeg + lineHeight, ReferenceCoordinate.Y + GetLineDown() + (delta * i) + lineHeight), true, isSmoothJoin: true);

                    context.BeginFigure(new Point(ReferenceCoordinate.X - xLeg, ReferenceCoordinate.Y + GetLineDown() + (delta * i)), false, isClosed: true);
                    context.LineTo(new Point(ReferenceCoordinate.X - xLeg - lineHeight, ReferenceCoordinate.Y + GetLineDown() + (delta * i) + lineHeight), true, isSmoothJoin: true);
                }

                // The diameter is 0.3 × Size, and each circle is inset by half of it from its leg.
                // The upper circles start at the top of the leg and the lower ones are centred at
                // Y + 0.8 × Size. For Size 30 the centres are at X ± 19.5 and at Y + 10.5 and Y +
                // 24.
                double circleDiameter = xLeg - Size / 2;
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X - xLeg + (circleDiameter) / 2, ReferenceCoordinate.Y + (circleDiameter) / 2 + GetLineDown(), circleDiameter);
                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X - xLeg + (circleDiameter) / 2, ReferenceCoordinate.Y + xLeg, circleDiameter);

                GeometryHelpers.AddCircleRound(context, ReferenceCoordinate.X + xLeg - (circleDiameter) / 2, ReferenceCoordinate.Y + (circleDiameter) / 2 + GetLineDown(), circleDiameter);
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

            // Adds the leg length, the leg offset, the hatching height and a 5 pixel gap. Size 30
            // gives Y + 46 before rotation.
            var y = ReferenceCoordinate.Y + diameter + GetLineDown() + GetsupportLineHeight() + 5;
            var x = ReferenceCoordinate.X;

            return RotateAboutReferenceCoordinate(new Coordinate(x, y));
        }
    }
}
