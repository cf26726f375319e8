/*
 * For XXX, an intermediate position gets FixedIntermediateSupportShape turned by -90 degrees.
 * Every other position gets FixedSupportShape built from the position type itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFixedFMNonSpring
{
    internal class SupportsFactoryXXX : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new FixedIntermediateSupportShape(referenceCoordinate, size, -90);
            else
                return new FixedSupportShape(referenceCoordinate, size, positionType);
        }
    }
}
