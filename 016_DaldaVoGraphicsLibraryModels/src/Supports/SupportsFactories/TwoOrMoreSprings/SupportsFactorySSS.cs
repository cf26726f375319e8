/*
 * For SSS, an intermediate position gets SpringSpringSpringIntermediateSSSSupport at 0 degrees.
 * Every other position gets SpringSpringSpringSSSSupportShape built from the position type itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.TwoOrMoreSprings
{
    internal class SupportsFactorySSS : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new SpringSpringSpringIntermediateSSSSupport(referenceCoordinate, size, 0);
            else
                return new SpringSpringSpringSSSSupportShape(referenceCoordinate, size, positionType);
        }
    }
}
