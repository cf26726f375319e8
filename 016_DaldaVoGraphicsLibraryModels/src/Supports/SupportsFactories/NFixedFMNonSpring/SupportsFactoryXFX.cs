/*
 * For XFX, an intermediate position gets IntermediateRotationalSupportShape turned by -90 degrees.
 * Every other position gets RotationalSupportShape built from the position type itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFixedFMNonSpring
{
    internal class SupportsFactoryXFX : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new IntermediateRotationalSupportShape(referenceCoordinate, size, -90);
            else
                return new RotationalSupportShape(referenceCoordinate, size, positionType);
        }
    }
}
