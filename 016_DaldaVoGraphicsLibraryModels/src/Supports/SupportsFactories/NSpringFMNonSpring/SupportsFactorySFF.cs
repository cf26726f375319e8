/*
 * For SFF, an intermediate position gets SpringRollerIntermediateSFFSupport, built with no angle.
 * Every other position gets SpringRollerSFFSupport built from the position type itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NSpringFMNonSpring
{
    internal class SupportsFactorySFF : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new SpringRollerIntermediateSFFSupport(referenceCoordinate, size);
            else
                return new SpringRollerSFFSupport(referenceCoordinate, size, positionType);
        }
    }
}
